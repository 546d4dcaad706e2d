/*
 * Dispatches the insert form of the table cells operation. The base class decides which of the
 * four overrides runs, and each one builds its own command over the same Control and calls its
 * ExecuteCore at once. The class also supplies the menu caption, the description and the image
 * name.
 */
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	#region InsertTableCellsDispatcherCommand
	public class InsertTableCellsDispatcherCommand : InsertDeleteTableCellsDispatcherCommandBase {
		public InsertTableCellsDispatcherCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public override IxriVikStringId MenuCaptionStringId {
			get { return IxriVikStringId.MenuCmd_InsertTableCells; }
		}
		public override IxriVikStringId DescriptionStringId {
			get { return IxriVikStringId.MenuCmd_InsertTableCellsDescription; }
		}
		public override string ImageName { get { return "InsertTableCells"; } }
		#endregion
		protected internal override void TableCellsOperationWithShiftToTheHorizontally() {
			InsertTableCellsWithShiftToTheHorizontallyCommand cmd = new InsertTableCellsWithShiftToTheHorizontallyCommand(Control);
			cmd.ExecuteCore();
		}
		protected internal override void TableCellsOperationWithShiftToTheVertically() {
			InsertTableCellsWithShiftToTheVerticallyCommand cmd = new InsertTableCellsWithShiftToTheVerticallyCommand(Control);
			cmd.ExecuteCore();
		}
		/// <summary>
		/// Whole-row insertion goes above the current row, and whole-column insertion goes to the
		/// left.
		/// </summary>
		protected internal override void TableCellsOperationWithRow() {
			InsertTableRowAboveCommand cmd = new InsertTableRowAboveCommand(Control);
			cmd.ExecuteCore();
		}
		protected internal override void TableCellsOperationWithColumn() {
			InsertTableColumnToTheLeftCommand cmd = new InsertTableColumnToTheLeftCommand(Control);
			cmd.ExecuteCore();
		}
	}
	#endregion
}
