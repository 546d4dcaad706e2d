/*
 * Removes table rows over the selected bounds, using the sheet row processor of the shared
 * table-cells base with RowMode and RemoveMode on. Row deletion counts as locked when no
 * protection object exists or DeleteRowsLocked is set.
 */
using System.Collections.Generic;
using CYMENEX.Office.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Internal;

namespace CYMENEX.SyvoRia.Commands {
	public class RemoveTableRowsCommand : InsertRemoveTableCellsCommandBase {
		public RemoveTableRowsCommand(ISpreadsheetControl control)
			: base(control) {
		}
		protected override IInsertRemoveCellsCommandProcessor Processor { get { return new InsertRemoveSheetRowsCommandProcessor(); } }
		protected override DocumentCapability CanProcess { get { return Options.InnerBehavior.Row.Delete; } }
		protected override bool OperationLocked { get { return Protection == null || Protection.DeleteRowsLocked; } }
		protected override bool RowMode { get { return true; } }
		protected override bool RemoveMode { get { return true; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.RemoveTableRows; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_RemoveTableRows; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_RemoveTableRowsDescription; } }
		public override string ImageName { get { return "RemoveSheetRows"; } }
		protected override string AspImageName { get { return "RemoveTableRows"; } }
		protected override void Modify(List<Bounds> bounds) {
			Table table = ActiveSheet.TryGetTable(ActiveSheet.Selection.ActiveCell);
			// Walking bounds from last to first keeps earlier indexes valid when the bounds are
			// ascending. Each sheet row index becomes table-relative by subtracting the data
			// range's top row: data starting at row 1 and index 4 remove table row 3.
			for (int i = bounds.Count - 1; i >= 0; i--) {
				Bounds bound = bounds[i];
				table.RemoveRows(bound.Index - table.GetDataRange().TopRowIndex, bound.Count, ErrorHandler);
			}
		}
		protected internal override void ModifyCore(int startIndex, int count) {
		}
	}
}
