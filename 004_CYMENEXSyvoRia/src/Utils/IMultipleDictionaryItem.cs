/*
 * Add and Remove return an IMultipleDictionaryItem rather than void, so the result may be a
 * different holder from the one called.
 */
namespace CYMENEX.SyvoRia.Utils {
	public interface IMultipleDictionaryItem<T> {
		IMultipleDictionaryItem<T> Add(T definedName);
		IMultipleDictionaryItem<T> Remove(T definedName);
		T GetPrimaryItem();
		int Count { get; }
	}
}
