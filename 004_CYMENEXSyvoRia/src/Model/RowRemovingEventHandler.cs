/*
 * Event handler signature taking a sender and RowRemovingEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region RowRemovingEventHandler
	public delegate void RowRemovingEventHandler(object sender, RowRemovingEventArgs e);
	#endregion
}
