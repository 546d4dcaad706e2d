/*
 * Event handler signature taking a sender and TableNameChangedEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableNameChangedEventHandler
	public delegate void TableNameChangedEventHandler(object sender, TableNameChangedEventArgs e);
	#endregion
}
