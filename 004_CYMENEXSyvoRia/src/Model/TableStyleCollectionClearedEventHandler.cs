/*
 * Event handler signature taking a sender and TableStyleCollectionClearedEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableStyleCollectionClearedEventHandler
	public delegate void TableStyleCollectionClearedEventHandler(object sender, TableStyleCollectionClearedEventArgs args);
	#endregion
}
