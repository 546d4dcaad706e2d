/*
 * Closing item for a range insertion. Redo tells the calculation chain the range was inserted,
 * clears the flag that RangeInsertedBeforeHistoryItem set, and pops the context; undo sets
 * RangeRemovalOnUndo and warns the chain of a removal of the same range before pushing the context
 * back.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.Model.Delta;

namespace CYMENEX.SyvoRia.Model.History {
	public class RangeInsertedAfterHistoryItem : DocumentFormulasChangedAfterHistoryItem {
		readonly int sheetId;
		readonly CellRangeBase range;
		public RangeInsertedAfterHistoryItem(DocumentModel documentModel, int sheetId, CellRangeBase range, InsertRangeNotificationContext context)
			: base(documentModel, context) {
			this.sheetId = sheetId;
			this.range = range;
		}
		public new InsertRangeNotificationContext Context { get { return (InsertRangeNotificationContext)base.Context; } }
		protected override void UndoCore() {
			Workbook.CalculationChain.IsRangeInsertingOrRemoving = CalculationChain.IsRangeInsertionOrRemoval.RangeRemovalOnUndo;
			Workbook.CalculationChain.OnBeforeRangeRemoved(sheetId, range, CalculateRemoveRangeMode());
			base.UndoCore();
		}
		protected override void RedoCore() {
			Workbook.CalculationChain.OnAfterRangeInserted(sheetId, range, Context.Mode);
			Workbook.CalculationChain.IsRangeInsertingOrRemoving = CalculationChain.IsRangeInsertionOrRemoval.None;
			base.RedoCore();
		}
		/// <summary>
		/// Inverts the insertion shift: ShiftCellsDown becomes ShiftCellsUp and ShiftCellsRight
		/// becomes ShiftCellsLeft, and any other mode yields Default.
		/// </summary>
		RemoveCellMode CalculateRemoveRangeMode() {
			switch (Context.Mode) {
				case InsertCellMode.ShiftCellsDown:
					return RemoveCellMode.ShiftCellsUp;
				case InsertCellMode.ShiftCellsRight:
					return RemoveCellMode.ShiftCellsLeft;
			}
			return RemoveCellMode.Default;
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(sheetId);
			writer.WriteCellRangeBase(range);
		}
	}
}
