/*
 * Removes table columns over the selected bounds, using the sheet column processor of the shared
 * table-cells base with RowMode off and RemoveMode on. The operation counts as locked when there
 * is no protection object or when column deletion is locked.
 */
using System.Collections.Generic;
using CYMENEX.Office.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Internal;

namespace CYMENEX.SyvoRia.Commands {
	public class RemoveTableColumnsCommand : InsertRemoveTableCellsCommandBase {
		public RemoveTableColumnsCommand(ISpreadsheetControl control)
			: base(control) {
		}
		protected override IInsertRemoveCellsCommandProcessor Processor { get { return new InsertRemoveSheetColumnsCommandProcessor(); } }
		protected override DocumentCapability CanProcess { get { return Options.InnerBehavior.Column.Delete; } }
		protected override bool OperationLocked { get { return Protection == null || Protection.DeleteColumnsLocked; } }
		protected override bool RowMode { get { return false; } }
		protected override bool RemoveMode { get { return true; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.RemoveTableColumns; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_RemoveTableColumns; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_RemoveTableColumnsDescription; } }
		public override string ImageName { get { return "RemoveSheetColumns"; } }
		protected override string AspImageName { get { return "RemoveTableColumns"; } }
		protected override void Modify(List<Bounds> bounds) {
			Table table = ActiveSheet.TryGetTable(ActiveSheet.Selection.ActiveCell);
			// Bounds are walked from last to first, so with ascending bounds, removing one block
			// leaves earlier indexes unchanged. Sheet column indexes become table-relative by
			// subtracting the data range's left column: with data starting at column 2, index 5
			// removes table column 3.
			for (int i = bounds.Count - 1; i >= 0; i--) {
				Bounds bound = bounds[i];
				table.RemoveColumns(bound.Index - table.GetDataRange().LeftColumnIndex, bound.Count, ErrorHandler);
			}
		}
		/// <summary>
		/// Left empty, because the removal happens in Modify.
		/// </summary>
		protected internal override void ModifyCore(int startIndex, int count) {
		}
	}
}
