/*
 * Event handler signature taking a sender and ShiftCellsUpEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ShiftCellsUpEventHandler
	public delegate void ShiftCellsUpEventHandler(object sender, ShiftCellsUpEventArgs e);
	#endregion
}
