/*
 * Declares the generic handler type for KeyChanged events whose arguments carry type K.
 */
namespace CYMENEX.SyvoRia.Utils {
	#region KeyChangedEventHandler
	public delegate void KeyChangedEventHandler<K>(object sender, KeyChangedEventArgs<K> e);
	#endregion
}
