/*
 * Event handler signature taking a sender and SheetTabSelectedChangedEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SheetTabSelectedChangedEventHandler
	public delegate void SheetTabSelectedChangedEventHandler(object sender, SheetTabSelectedChangedEventArgs e);
	#endregion
}
