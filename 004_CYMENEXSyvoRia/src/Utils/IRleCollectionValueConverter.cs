/*
 * Declares a converter that maps a value of type T to another value of type T.
 */
namespace CYMENEX.SyvoRia.Utils {
	public interface IRleCollectionValueConverter<T> {
		T Convert(T value);
	}
}
