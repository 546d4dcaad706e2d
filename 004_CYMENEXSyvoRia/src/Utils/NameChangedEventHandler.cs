/*
 * Declares the handler type for name change events, taking a sender and arguments.
 */
namespace CYMENEX.SyvoRia.Utils {
	#region NameChangedEventHandler
	public delegate void NameChangedEventHandler(object sender, NameChangedEventArgs e);
	#endregion
}
