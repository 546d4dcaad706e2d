/*
 * Declares a keyed object that exposes a key of type K and a KeyChanged event.
 */
namespace CYMENEX.SyvoRia.Utils {
	#region ISpreadsheetKeyHashableObject
	public interface ISpreadsheetKeyHashableObject<K> {
		K Key { get; }
		event KeyChangedEventHandler<K> KeyChanged;
	}
	#endregion
}
