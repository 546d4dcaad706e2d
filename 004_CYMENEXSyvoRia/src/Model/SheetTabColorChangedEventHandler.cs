/*
 * Event handler signature taking a sender and SheetTabColorChangedEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SheetTabColorChangedEventHandler
	public delegate void SheetTabColorChangedEventHandler(object sender, SheetTabColorChangedEventArgs e);
	#endregion
}
