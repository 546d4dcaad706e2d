/*
 * Event handler signature taking a sender and TableColumnRemoveAtEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableColumnRemoveAtEventHandler
	public delegate void TableColumnRemoveAtEventHandler(object sender, TableColumnRemoveAtEventArgs e);
	#endregion
}
