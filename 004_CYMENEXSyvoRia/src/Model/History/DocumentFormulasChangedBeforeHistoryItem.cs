/*
 * Brackets a formula-affecting change with a Before and an After history item that share a
 * notification context on the workbook data context. The Before item pushes the context on redo
 * and pops it on undo, and the After item does the reverse, so if undo runs the pair in reverse
 * order the context is on the stack only between them. Range insertion and removal subclasses also
 * notify the calculation chain about the shifted range and set its insertion/removal flag for that
 * span.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

#region DocumentFormulasChangedBeforeHistoryItem
namespace CYMENEX.SyvoRia.Model.History {
	public class DocumentFormulasChangedBeforeHistoryItem : SpreadsheetHistoryItem {
		readonly DocumentChangedNotificationContext context;
		public DocumentFormulasChangedBeforeHistoryItem(DocumentModel documentModel, DocumentChangedNotificationContext context) 
			: base(documentModel) {
			this.context = context;
		}
		public DocumentChangedNotificationContext Context { get { return context; } }
		protected override void UndoCore() {
			Workbook.DataContext.CurrentInvolvedRangesCalculationOrder = false;
			Workbook.DataContext.PopNotificationContext();
		}
		protected override void RedoCore() {
			Workbook.DataContext.CurrentInvolvedRangesCalculationOrder = false;
			Workbook.DataContext.PushNotificationContext(Context);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			context.Write(writer, Workbook.DataContext);
		}
	}
}
#endregion
#region DocumentFormulasChangedAfterHistoryItem
namespace CYMENEX.SyvoRia.Model.History {
	public class DocumentFormulasChangedAfterHistoryItem : SpreadsheetHistoryItem {
		readonly DocumentChangedNotificationContext context;
		public DocumentFormulasChangedAfterHistoryItem(DocumentModel documentModel, DocumentChangedNotificationContext context)
			: base(documentModel) {
			this.context = context;
		}
		public DocumentChangedNotificationContext Context { get { return context; } }
		protected override void UndoCore() {
			// This is the only branch in these items that sets the flag to true, and it does so as
			// the context is pushed back to undo the bracketed change.
			Workbook.DataContext.CurrentInvolvedRangesCalculationOrder = true;
			Workbook.DataContext.PushNotificationContext(Context);
		}
		protected override void RedoCore() {
			Workbook.DataContext.CurrentInvolvedRangesCalculationOrder = false;
			Workbook.DataContext.PopNotificationContext();
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			context.Write(writer, Workbook.DataContext);
		}
	}
}
#endregion
#region RangeRemovedBeforeHistoryItem
namespace CYMENEX.SyvoRia.Model.History {
	/// <summary>
	/// For shifting removals, redo warns the calculation chain before the removal, and undo
	/// re-inserts the range into the sheet's bounded ranges and the chain before popping the
	/// context. Default and NoShiftOrRangeToPasteCutRange modes only push or pop the context.
	/// </summary>
	public class RangeRemovedBeforeHistoryItem : DocumentFormulasChangedBeforeHistoryItem {
		readonly int sheetId;
		readonly CellRangeBase range;
		public RangeRemovedBeforeHistoryItem(DocumentModel documentModel, int sheetId, CellRangeBase range, RemoveRangeNotificationContext context)
			: base(documentModel, context) {
			this.sheetId = sheetId;
			this.range = range;
		}
		public new RemoveRangeNotificationContext Context { get { return (RemoveRangeNotificationContext)base.Context; } }
		#region IHistoryItem
		protected override void UndoCore() {
			if (Context.Mode == RemoveCellMode.Default || Context.Mode == RemoveCellMode.NoShiftOrRangeToPasteCutRange) {
				base.UndoCore();
				return;
			}
			// The sheet is resolved from its stored id at undo time, and the removed range is put
			// back with the opposite insertion mode; for example, a ShiftCellsUp removal is undone
			// as ShiftCellsDown.
			Worksheet sheet = Workbook.Sheets.GetById(sheetId);
			sheet.BoundedRanges.OnAfterRangeInserted(range, Context.Mode);
			Workbook.CalculationChain.OnAfterRangeInserted(sheetId, range, CalculateInsertRangeMode());
			// Clears the RangeInsertionOnUndo flag set by RangeRemovedAfterHistoryItem's undo
			// before the context is popped.
			Workbook.CalculationChain.IsRangeInsertingOrRemoving = CalculationChain.IsRangeInsertionOrRemoval.None;
			base.UndoCore();
		}
		protected override void RedoCore() {
			// The RangeRemovalOnRedo flag stays set until the matching After item's redo resets it
			// to None.
			if (Context.Mode != RemoveCellMode.Default && Context.Mode != RemoveCellMode.NoShiftOrRangeToPasteCutRange) {
				Workbook.CalculationChain.IsRangeInsertingOrRemoving = CalculationChain.IsRangeInsertionOrRemoval.RangeRemovalOnRedo;
				Workbook.CalculationChain.OnBeforeRangeRemoved(sheetId, range, Context.Mode);
			}
			base.RedoCore();
		}
		#endregion
		/// <summary>
		/// Maps only the two shifting removal modes and throws for any other mode; UndoCore avoids
		/// that by returning early for Default and NoShiftOrRangeToPasteCutRange.
		/// </summary>
		InsertCellMode CalculateInsertRangeMode() {
			switch (Context.Mode) {
				case RemoveCellMode.ShiftCellsLeft:
					return InsertCellMode.ShiftCellsRight;
				case RemoveCellMode.ShiftCellsUp:
					return InsertCellMode.ShiftCellsDown;
				default:
					throw new System.InvalidOperationException("Mode :" + Context.Mode.ToString());
			}
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(sheetId);
			writer.WriteCellRangeBase(range);
		}
	}
}
#endregion
#region RangeInsertedBeforeHistoryItem
namespace CYMENEX.SyvoRia.Model.History {
	public class RangeInsertedBeforeHistoryItem : DocumentFormulasChangedBeforeHistoryItem {
		public RangeInsertedBeforeHistoryItem(DocumentModel documentModel, InsertRangeNotificationContext context)
			: base(documentModel, context) {
		}
		protected override void UndoCore() {
			base.UndoCore();
			Workbook.CalculationChain.IsRangeInsertingOrRemoving = CalculationChain.IsRangeInsertionOrRemoval.None;
		}
		protected override void RedoCore() {
			base.RedoCore();
			Workbook.CalculationChain.IsRangeInsertingOrRemoving = CalculationChain.IsRangeInsertionOrRemoval.RangeInsertionOnRedo;
		}
	}
}
#endregion
