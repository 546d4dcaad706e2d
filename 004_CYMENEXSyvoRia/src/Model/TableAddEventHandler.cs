/*
 * Event handler signature taking a sender and TableAddEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableAddEventHandler
	public delegate void TableAddEventHandler(object sender, TableAddEventArgs e);
	#endregion
}
