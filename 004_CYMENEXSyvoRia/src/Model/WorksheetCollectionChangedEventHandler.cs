/*
 * Event handler signatures for the worksheet collection, one for changes and one for moves.
 */
namespace CYMENEX.SyvoRia.Model {
	#region WorksheetCollectionChangedEventHandler
	public delegate void WorksheetCollectionChangedEventHandler(object sender, WorksheetCollectionChangedEventArgs e);
	#endregion
	#region WorksheetMovedEventHandler
	/// <summary>
	/// Takes WorksheetMovedEventArgs rather than the changed-event arguments.
	/// </summary>
	public delegate void WorksheetMovedEventHandler(object sender, WorksheetMovedEventArgs e);
	#endregion
}
