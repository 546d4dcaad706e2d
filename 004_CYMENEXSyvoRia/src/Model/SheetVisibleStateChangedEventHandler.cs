/*
 * Event handler signature taking a sender and SheetVisibleStateChangedEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SheetVisibleStateChangedEventHandler
	public delegate void SheetVisibleStateChangedEventHandler(object sender, SheetVisibleStateChangedEventArgs e);
	#endregion
}
