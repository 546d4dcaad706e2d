/*
 * Event handler signature taking a sender and ShiftCellsLeftEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ShiftCellsLeftEventHandler
	public delegate void ShiftCellsLeftEventHandler(object sender, ShiftCellsLeftEventArgs e);
	#endregion
}
