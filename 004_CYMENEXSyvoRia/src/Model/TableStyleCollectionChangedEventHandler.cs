/*
 * Event handler signature taking a sender and TableStyleCollectionChangedEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableStyleCollectionChangedEventHandler
	public delegate void TableStyleCollectionChangedEventHandler(object sender, TableStyleCollectionChangedEventArgs args);
	#endregion
}
