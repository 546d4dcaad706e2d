/*
 * Closing item for a range removal. Redo reports the removal to the calculation chain whatever the
 * mode, clears the flag that RangeRemovedBeforeHistoryItem set, and pops the context; undo sets
 * RangeInsertionOnUndo and warns the chain that the range is being re-inserted. On undo, Default
 * and NoShiftOrRangeToPasteCutRange removals skip the chain and only push the context.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.Model.Delta;

namespace CYMENEX.SyvoRia.Model.History {
	public class RangeRemovedAfterHistoryItem : DocumentFormulasChangedAfterHistoryItem {
		readonly int sheetId;
		readonly CellRangeBase range;
		public RangeRemovedAfterHistoryItem(DocumentModel documentModel, int sheetId, CellRangeBase range, RemoveRangeNotificationContext context)
			: base(documentModel, context) {
			this.sheetId = sheetId;
			this.range = range;
		}
		public new RemoveRangeNotificationContext Context { get { return (RemoveRangeNotificationContext)base.Context; } }
		protected override void UndoCore() {
			if (Context.Mode == RemoveCellMode.Default || Context.Mode == RemoveCellMode.NoShiftOrRangeToPasteCutRange) {
				base.UndoCore();
				return;
			}
			Workbook.CalculationChain.IsRangeInsertingOrRemoving = CalculationChain.IsRangeInsertionOrRemoval.RangeInsertionOnUndo;
			Workbook.CalculationChain.OnBeforeRangeInserted(sheetId, range, CalculateInsertRangeMode());
			base.UndoCore();
		}
		protected override void RedoCore() {
			Workbook.CalculationChain.OnAfterRangeRemoved(sheetId, range, Context.Mode);
			Workbook.CalculationChain.IsRangeInsertingOrRemoving = CalculationChain.IsRangeInsertionOrRemoval.None;
			base.RedoCore();
		}
		/// <summary>
		/// Maps ShiftCellsLeft to ShiftCellsRight and ShiftCellsUp to ShiftCellsDown. Unlike the
		/// Before item's version it does not throw but falls back to ShiftCellsRight; UndoCore
		/// never reaches that branch for the two non-shifting modes.
		/// </summary>
		InsertCellMode CalculateInsertRangeMode() {
			switch (Context.Mode) {
				case RemoveCellMode.ShiftCellsLeft:
					return InsertCellMode.ShiftCellsRight;
				case RemoveCellMode.ShiftCellsUp:
					return InsertCellMode.ShiftCellsDown;
				default:
					return InsertCellMode.ShiftCellsRight;
			}
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(sheetId);
			writer.WriteCellRangeBase(range);
		}
	}
}
