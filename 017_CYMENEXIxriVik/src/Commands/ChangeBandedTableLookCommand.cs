/*
 * Lets a table-look command act on a banded-table flag held in TableLook, and only when both cells
 * are non-null and belong to the same table. ChangeState marks the UI checked when the table lacks
 * any of those bits. ApplyTableLook then sets the bits from an unchecked state and clears them
 * from a checked one.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	#region ChangeBandedTableLookCommand (abstract class)
	public abstract class ChangeBandedTableLookCommand : ChangeTableLookCommand {
		protected ChangeBandedTableLookCommand(IRichEditControl control)
			: base(control) {
		}
		protected override void ApplyTableLook(bool stateChecked, TableCell startCell, TableCell endCell) {
			if (startCell == null || endCell == null || startCell.Table != endCell.Table)
				return;
			if (!stateChecked)
				startCell.Table.TableLook |= TableLook;
			else
				startCell.Table.TableLook &= ~TableLook;
		}
		protected override void ChangeState(CYMENEX.Utils.Commands.ICommandUIState state, TableCell startCell, TableCell endCell) {
			if (startCell == null || endCell == null || startCell.Table != endCell.Table)
				return;
			if ((startCell.Table.TableLook & TableLook) != TableLook)
				state.Checked = true;
			else
				state.Checked = false;
		}
	}
	#endregion
}
