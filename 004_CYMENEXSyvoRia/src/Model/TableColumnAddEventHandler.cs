/*
 * Event handler signature taking a sender and TableColumnAddEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableColumnAddEventHandler
	public delegate void TableColumnAddEventHandler(object sender, TableColumnAddEventArgs e);
	#endregion
}
