/*
 * Event handler signature taking a sender and TableCollectionClearEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableCollectionClearEventHandler
	public delegate void TableCollectionClearEventHandler(object sender, TableCollectionClearEventArgs e);
	#endregion
}
