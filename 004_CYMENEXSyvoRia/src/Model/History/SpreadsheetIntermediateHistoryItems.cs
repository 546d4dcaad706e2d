/*
 * Records spreadsheet edits as history items that can be undone, redone and serialized. The edits
 * covered are comment runs, sort conditions, auto-filter columns, custom filters, cell values and
 * formulas, and merged cells. Each item captures its target, position and old and new data when it
 * is constructed. RedoCore and UndoCore then reapply the change through the target's Core methods.
 * For serialization, Register makes the affected object known to the writer, WriteObjects writes
 * that object's content in the state where it is detached from the model, and Write emits ids,
 * indexes and values. The cell items add a CellContentSnapshot to AffectedItemsRepository before
 * changing a cell, and most of them bracket formula changes with before and after calls to the
 * calculation chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model.History {
	#region SpreadsheetHistoryItems for Comments Run
	/// <summary>
	/// This items works with CommentRun.
	/// </summary>
	public class CommentRunInsertHistoryItem : SpreadsheetHistoryItem {
		/// <summary>
		/// The run, its owning comment and its position are fixed at construction, so undo and redo
		/// only work while the comment's runs are in the state they had right after the insert.
		/// </summary>
		private readonly CommentRun commentRun;
		private readonly Comment comment;
		private readonly int index;
		public CommentRunInsertHistoryItem(Comment comment, CommentRun commentRun, int index)
			: base(comment.Worksheet) {
			this.comment = comment;
			this.commentRun = commentRun;
			this.index = index;
		}
		public CommentRun CommentRun { get { return commentRun; } }
		public Comment Comment { get { return comment; } }
		public int Index { get { return index; } }

		protected override void UndoCore() {
            // The run is removed by position, not by instance, so the inserted run is assumed to
            // still sit at index.
            comment.Runs.RemoveAtCore(index);
		}
		protected override void RedoCore() {
            // Redo puts the same run instance back at the same position. This is the inverse of
            // UndoCore.
            comment.Runs.InsertCore(index, commentRun);
		}
		public override object GetTargetObject() {
			return comment;
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			// The run is registered so that Write can later resolve it to an id through
			// GetObjectId.
			writer.RegisterObject(commentRun);
		}
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			// Only in the undone state is the run detached from the comment, so only then is its
			// content written here.
			if (undone)
				writer.WriteObject(commentRun);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			// The index is written before the object id. The sort condition and filter items use
			// the reverse order, so each reader must follow its own item's layout.
			writer.Write(index);
			writer.Write(writer.GetObjectId(commentRun));
		}
	}
	#endregion
	#region SpreadsheetHistoryItems for AutoFilter
	/// <summary>
	/// This items deleted SortCondition.
	/// </summary>
	public class SortConditionDeleteHistoryItem : SpreadsheetHistoryItem {
		readonly SortConditionCollection columns;
		readonly SortCondition column;
		/// <summary>
		/// The index is not readonly because Read overwrites it.
		/// </summary>
		int index;
		public SortConditionDeleteHistoryItem(SortConditionCollection columns, SortCondition column)
			: base(column.Sheet) {
			Guard.ArgumentNotNull(columns, "columns");
			this.columns = columns;
			this.column = column;
			// The position is taken from the collection at construction, so this item must be
			// created before the condition is removed. Otherwise undo could not restore it to its
			// old slot.
			this.index = columns.IndexOf(column);
		}

		/// <summary>
		/// Redo removes by instance and undo reinserts at the captured index. For example, a
		/// condition captured at index 2 returns to index 2.
		/// </summary>
		protected override void RedoCore() {
			columns.RemoveCore(column);
		}
		protected override void UndoCore() {
			columns.InsertCore(column, index);
		}
		public override object GetTargetObject() {
			return columns;
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(column);
		}
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			// The condition is detached while the item is not undone, which is the reverse of the
			// insert items, so its content is written in that state.
			if (!undone)
				writer.WriteObject(column);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			// The layout is the object id followed by the index. Read consumes only the index.
			writer.Write(writer.GetObjectId(column));
			writer.Write(index);
		}
		public override void Read(CYMENEX.Office.History.IHistoryReader reader) {
			// Only the index is restored from the stream; the collection and the condition still
			// come from the constructor.
			index = reader.ReadInt32();
		}
	}

	/// <summary>
	/// This items inserted SortCondition.
	/// </summary>
	public class SortConditionInsertHistoryItem : SpreadsheetHistoryItem {
		readonly SortConditionCollection columns;
		readonly SortCondition column;
		/// <summary>
		/// The index is supplied by the caller, and redo inserts the condition at that position.
		/// </summary>
		readonly int index;
		public SortConditionInsertHistoryItem(SortConditionCollection columns, SortCondition column, int index)
			: base(column.Sheet) {
			Guard.ArgumentNotNull(columns, "columns");
			this.columns = columns;
			this.column = column;
			this.index = index;
		}

		protected override void RedoCore() {
			columns.InsertCore(column, index);
		}
		protected override void UndoCore() {
			// Undo removes the condition by instance, so it does not matter whether its position
			// has shifted since.
			columns.RemoveCore(column);
		}
		public override object GetTargetObject() {
			return columns;
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(column);
		}
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			// After undo the condition is out of the collection, so its content travels with the
			// history.
			if (undone)
				writer.WriteObject(column);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(column));
			writer.Write(index);
		}
	}

	/// <summary>
	/// This follows the same insert pattern as SortConditionInsertHistoryItem, applied to
	/// auto-filter columns of the sheet that owns the column.
	/// </summary>
	public class AutoFilterColumnInsertHistoryItem : SpreadsheetHistoryItem {
		readonly AutoFilterColumnCollection columns;
		readonly AutoFilterColumn column;
		readonly int index;
		public AutoFilterColumnInsertHistoryItem(AutoFilterColumnCollection columns, AutoFilterColumn column, int index)
			: base(column.Sheet) {
			Guard.ArgumentNotNull(columns, "columns");
			this.columns = columns;
			this.column = column;
			this.index = index;
		}

		protected override void RedoCore() {
			// InsertCore takes the object first and the index second, unlike the comment runs call
			// above.
			columns.InsertCore(column, index);
		}
		protected override void UndoCore() {
			columns.RemoveCore(column);
		}
		public override object GetTargetObject() {
			return columns;
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(column);
		}
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			if (undone)
				writer.WriteObject(column);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(column));
			writer.Write(index);
		}
	}

	/// <summary>
	/// This follows the same delete pattern as SortConditionDeleteHistoryItem: the index is
	/// captured from the collection at construction and can be replaced by Read.
	/// </summary>
	public class AutoFilterColumnDeleteHistoryItem : SpreadsheetHistoryItem {
		readonly AutoFilterColumnCollection columns;
		readonly AutoFilterColumn column;
		int index;
		public AutoFilterColumnDeleteHistoryItem(AutoFilterColumnCollection columns, AutoFilterColumn column)
			: base(column.Sheet) {
			Guard.ArgumentNotNull(columns, "columns");
			this.columns = columns;
			this.column = column;
			// The item must be created while the column is still in the collection, so that
			// IndexOf returns its real position.
			this.index = columns.IndexOf(column);
		}

		protected override void RedoCore() {
			columns.RemoveCore(column);
		}
		protected override void UndoCore() {
			columns.InsertCore(column, index);
		}
		public override object GetTargetObject() {
			return columns;
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(column);
		}
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			// The column is detached while the item is not undone, so its content is written then.
			if (!undone)
				writer.WriteObject(column);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(column));
			writer.Write(index);
		}
		public override void Read(CYMENEX.Office.History.IHistoryReader reader) {
			index = reader.ReadInt32();
		}
	}
	/// <summary>
	/// Unlike the sort and auto-filter items, this one attaches to the workbook of the filter
	/// collection rather than to a sheet.
	/// </summary>
	public class CustomFilterInsertHistoryItem : SpreadsheetHistoryItem {
		readonly CustomFilterCollection filters;
		readonly CustomFilter filter;
		readonly int index;
		public CustomFilterInsertHistoryItem(CustomFilterCollection filters, CustomFilter filter, int index)
			: base(filters.Workbook) {
			Guard.ArgumentNotNull(filters, "columns");
			this.filters = filters;
			this.filter = filter;
			this.index = index;
		}

		protected override void RedoCore() {
			filters.InsertCore(filter, index);
		}
		protected override void UndoCore() {
			filters.RemoveCore(filter);
		}
		public override object GetTargetObject() {
			return filters;
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(filter);
		}
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			// Only after undo is the filter out of the collection, so only then is its content
			// written.
			if (undone)
				writer.WriteObject(filter);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			// The layout is the filter id followed by the index, matching the sort and auto-filter
			// items.
			writer.Write(writer.GetObjectId(filter));
			writer.Write(index);
		}
	}

	/// <summary>
	/// This is the removal counterpart of CustomFilterInsertHistoryItem. It captures the filter's
	/// current position so that undo can reinsert it there.
	/// </summary>
	public class CustomFilterRemoveHistoryItem : SpreadsheetHistoryItem {
		readonly CustomFilterCollection filters;
		readonly CustomFilter filter;
		int index;
		public CustomFilterRemoveHistoryItem(CustomFilterCollection filters, CustomFilter filter)
			: base(filters.Workbook) {
			Guard.ArgumentNotNull(filters, "columns");
			this.filters = filters;
			this.filter = filter;
			// The position is read now, so the item must be built before RemoveCore runs.
			this.index = filters.IndexOf(filter);
		}

		protected override void RedoCore() {
			filters.RemoveCore(filter);
		}
		protected override void UndoCore() {
			filters.InsertCore(filter, index);
		}
		public override object GetTargetObject() {
			return filters;
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(filter);
		}
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			// After redo the filter is out of the collection, so its content is written while the
			// item is not undone.
			if (!undone)
				writer.WriteObject(filter);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(filter));
			writer.Write(index);
		}
		public override void Read(CYMENEX.Office.History.IHistoryReader reader) {
			// Read restores only the index.
			index = reader.ReadInt32();
		}
	}
	#endregion

	#region Cell History Items
	/// <summary>
	/// The old and new values are kept by the base class. Undo, redo and the first execution all
	/// write the value through AssignValueCore.
	/// </summary>
	public class AssignValueHistoryItem : CellValueChangedHistoryItem {
		public AssignValueHistoryItem(Worksheet worksheet, ICell cell, VariantValue oldValue, VariantValue newValue)
			: base(worksheet, cell, oldValue, newValue) {
		}
		protected override void UndoCore() {
			// The snapshot is taken before the value changes, so the affected items repository
			// holds the cell content as it was before undo.
			Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(ICell));
			((ICellBase)ICell).AssignValueCore(OldValue);
		}
		protected override void RedoCore() {
			// The snapshot is taken before the value changes. Execute and undo do the same.
			Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(ICell));
			((ICellBase)ICell).AssignValueCore(NewValue);
		}
		/// <summary>
		/// The first execution does exactly what redo does: snapshot, then assign NewValue.
		/// </summary>
		protected override void ExecuteCore() {
			Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(ICell));
			((ICellBase)ICell).AssignValueCore(NewValue);
		}
		public override object GetTargetObject() {
			return ICell;
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			// After the base data come the old value and then the new value, in that order.
			writer.Write(OldValue);
			writer.Write(NewValue);
		}
	}

	/// <summary>
	/// The formulas are kept as byte arrays and applied through SetBinaryFormula, never as text.
	/// </summary>
	public class CellFormulaChangedHistoryItem : SpreadsheetHistoryItem {
		public CellFormulaChangedHistoryItem(Worksheet worksheet, ICell cell, byte[] oldFormula, byte[] newFormula)
			: base(worksheet) {
			ICell = cell;
			OldFormula = oldFormula;
			NewFormula = newFormula;
		}
		public ICell ICell { get; private set; }
		public byte[] OldFormula { get; private set; }
		public byte[] NewFormula { get; private set; }
		protected override void UndoCore() {
			// The order is fixed: snapshot the cell, tell the calculation chain a change is
			// coming, set the formula, then tell it the change is done. This way the chain sees
			// the cell both before and after the change.
			Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(ICell));
			Workbook.CalculationChain.OnBeforeCellFormulaChanged(ICell);
			// The old formula bytes are reapplied as they were captured.
			this.ICell.SetBinaryFormula(OldFormula);
			Workbook.CalculationChain.OnAfterCellFormulaChanged(ICell);
		}
		protected override void RedoCore() {
			Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(ICell));
			Workbook.CalculationChain.OnBeforeCellFormulaChanged(ICell);
			ICell.SetBinaryFormula(NewFormula);
			Workbook.CalculationChain.OnAfterCellFormulaChanged(ICell);
		}
		public override object GetTargetObject() {
			return ICell;
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(OldFormula);
			writer.Write(NewFormula);
		}
	}
	/// <summary>
	/// This item uses the same formula swap as its base and flips a calculation-order flag of the
	/// data context around it.
	/// </summary>
	public class CellFormulaChangedOnSavedDataHistoryItem : CellFormulaChangedHistoryItem {
		public CellFormulaChangedOnSavedDataHistoryItem(Worksheet worksheet, ICell cell, byte[] oldFormula, byte[] newFormula)
			: base(worksheet, cell, oldFormula, newFormula) {
		}
		protected override void RedoCore() {
			WorkbookDataContext dataContext = Workbook.DataContext;
			// The flag is inverted for the duration of the base change and inverted again
			// afterwards. If no exception occurs, its value after redo equals its value before.
			dataContext.CurrentInvolvedRangesCalculationOrder = !dataContext.CurrentInvolvedRangesCalculationOrder;
			base.RedoCore();
			dataContext.CurrentInvolvedRangesCalculationOrder = !dataContext.CurrentInvolvedRangesCalculationOrder;
		}
		protected override void UndoCore() {
			WorkbookDataContext dataContext = Workbook.DataContext;
			// Undo uses the same double inversion as RedoCore around the base undo.
			dataContext.CurrentInvolvedRangesCalculationOrder = !dataContext.CurrentInvolvedRangesCalculationOrder;
			base.UndoCore();
			dataContext.CurrentInvolvedRangesCalculationOrder = !dataContext.CurrentInvolvedRangesCalculationOrder;
		}
	}

	/// <summary>
	/// This item assigns FormulaInfo.BinaryFormula directly instead of calling SetBinaryFormula,
	/// and it uses the calculation chain's Modified notifications rather than the Changed ones.
	/// </summary>
	public class CellFormulaModifiedHistoryItem : SpreadsheetHistoryItem {
		public CellFormulaModifiedHistoryItem(Worksheet worksheet, ICell cell, byte[] oldFormula, byte[] newFormula)
			: base(worksheet) {
			ICell = cell;
			OldFormula = oldFormula;
			NewFormula = newFormula;
		}
		/// <summary>
		/// The setters are protected internal, so subclasses and the assembly can swap the cell or
		/// the formulas after construction.
		/// </summary>
		protected internal ICell ICell { get; set; }
		protected internal byte[] OldFormula { get; set; }
		protected internal byte[] NewFormula { get; set; }
		protected override void UndoCore() {
			Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(ICell));
			Workbook.CalculationChain.OnBeforeCellFormulaModified(ICell);
			// The captured old formula bytes are written straight into the cell's formula info,
			// between the before and after notifications.
			ICell.FormulaInfo.BinaryFormula = OldFormula;
			Workbook.CalculationChain.OnAfterCellFormulaModified(ICell);
		}
		protected override void RedoCore() {
			Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(ICell));
			Workbook.CalculationChain.OnBeforeCellFormulaModified(ICell);
			ICell.FormulaInfo.BinaryFormula = NewFormula;
			Workbook.CalculationChain.OnAfterCellFormulaModified(ICell);
		}
		public override object GetTargetObject() {
			return ICell;
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(OldFormula);
			writer.Write(NewFormula);
		}
	}

	public class CellValueReplacedWithFormulaHistoryItem : SpreadsheetHistoryItem {
		/// <summary>
		/// This flag is pushed into the data context's SuppressValueOverrideByFormula for the
		/// duration of redo.
		/// </summary>
		readonly bool suppressValueOverriding;
		public CellValueReplacedWithFormulaHistoryItem(Worksheet worksheet, ICell cell, VariantValue oldValue, byte[] newFormula, bool suppressValueOverriding)
			: base(worksheet) {
				ICell = cell;
				// Inline text is stored as its InlineTextValue, so undo restores the text value
				// rather than the inline-text form.
				if (oldValue.IsInlineText)
					OldValue = oldValue.InlineTextValue;
				else
					OldValue = oldValue;
			NewFormula = newFormula;
			this.suppressValueOverriding = suppressValueOverriding;
		}
		public ICell ICell { get; private set; }
		public VariantValue OldValue { get; private set; }
		public byte[] NewFormula { get; private set; }
		protected override void UndoCore() {
			Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(ICell));
			if(ICell.FormulaInfo.FormulaType != CYMENEX.SyvoRia.Model.FormulaType.ArrayPart && 
				ICell.FormulaInfo.FormulaType != CYMENEX.SyvoRia.Model.FormulaType.Array)
				Workbook.CalculationChain.OnBeforeCellFormulaReplacedByValue(ICell);
			// The old value is restored through SetValueCore, which replaces the formula.
			ICell.SetValueCore(OldValue);
			Workbook.CalculationChain.OnAfterCellFormulaReplacedByValue(ICell);
		}
		protected override void RedoCore() {
			WorkbookDataContext dataContext = Workbook.DataContext;
			// The current setting is saved so that the finally block can restore it.
			bool oldIsUpdateBinaryFormulaByValue = dataContext.SuppressValueOverrideByFormula; 
			try { 
				dataContext.SuppressValueOverrideByFormula = suppressValueOverriding;
				// When value overriding is suppressed, no content snapshot is recorded.
				if(!suppressValueOverriding)
					Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(ICell));
				Workbook.CalculationChain.OnBeforeCellValueReplacedByFormula(ICell);
				ICell.SetBinaryFormula(NewFormula);
				// The formula type is checked after SetBinaryFormula, so it reflects the new
				// formula. Array and array-part cells get no after notification.
				if(ICell.FormulaInfo.FormulaType != CYMENEX.SyvoRia.Model.FormulaType.ArrayPart && 
					ICell.FormulaInfo.FormulaType != CYMENEX.SyvoRia.Model.FormulaType.Array)
					Workbook.CalculationChain.OnAfterCellValueReplacedByFormula(ICell);
			} finally {
				// The finally block puts back the data context flag even if setting the formula
				// throws.
				dataContext.SuppressValueOverrideByFormula = oldIsUpdateBinaryFormulaByValue;
			}
		}
		public override object GetTargetObject() { 
			return ICell;
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) { 
			base.Write(writer);
			writer.Write(OldValue);
			writer.Write(NewFormula);
			// The suppress flag is written after the old value and the new formula, so a reader
			// can rebuild the item with the same redo behaviour.
			writer.Write(suppressValueOverriding);
		}
	}

	/// <summary>
	/// This is the inverse of CellValueReplacedWithFormulaHistoryItem. Undo brings the formula back
	/// and redo replaces it with the value again.
	/// </summary>
	public class CellFormulaReplacedWithValueHistoryItem : SpreadsheetHistoryItem {
		public CellFormulaReplacedWithValueHistoryItem(Worksheet worksheet, ICell cell, byte[] oldFormula, VariantValue newValue)
			: base(worksheet) {
				Cell = cell;
				OldFormula = oldFormula;
				NewValue = newValue;
		}
		public ICell Cell { get; private set; }
		public byte[] OldFormula { get; private set; }
		public VariantValue NewValue { get; private set; }
		protected override void UndoCore() {
			Workbook.AffectedItemsRepository.Add(new CellContentSnapshot(Cell));
			// Restoring a formula over a value is reported to the calculation chain with the
			// value-replaced-by-formula notifications.
			Workbook.CalculationChain.OnBeforeCellValueReplacedByFormula(Cell);
			Cell.SetBinaryFormula(OldFormula);
			// The cell position is also marked as changed in the worksheet's web ranges, which the
			// other cell items here do not do.
			Worksheet.WebRanges.AddChangedCellPosition(Cell);
			Workbook.CalculationChain.OnAfterCellValueReplacedByFormula(Cell);
		}
		protected override void RedoCore() {
			// Redo delegates the whole replacement to the cell; no snapshot or notification is
			// added here.
			Cell.ReplaceFormulaByValue(NewValue);
		}
		public override object GetTargetObject() {
			return Cell;
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(OldFormula);
			writer.Write(NewValue);
		}
	}
	#endregion

	#region Merge History Items
	/// <summary>
	/// This item holds one merged range. Redo adds it to the sheet's merged cells and undo unmerges
	/// it, and both report the range to WebRanges.
	/// </summary>
	public class CellMergeHistoryItem : SpreadsheetHistoryItem {
		readonly CellRange mergedCell;
		public CellMergeHistoryItem(Worksheet worksheet, CellRange mergedCell)
			: base(worksheet) {
			// A null range is rejected at construction, so redo and undo always have a range to
			// work on.
			Guard.ArgumentNotNull(mergedCell, "mergedCell");
			this.mergedCell = mergedCell;
		}
		protected CellRange MergedCell { get { return mergedCell; } }
		protected override void RedoCore() {
			Worksheet.MergedCells.AddCore(mergedCell);
			Worksheet.WebRanges.ChangeRange(mergedCell);
		}
		protected override void UndoCore() {
			Worksheet.MergedCells.UnmergeCore(mergedCell);
			Worksheet.WebRanges.ChangeRange(mergedCell);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(mergedCell);
		}
	}
	/// <summary>
	/// The sheet is held by id rather than by reference and is looked up again on each redo and
	/// undo.
	/// </summary>
	public class CellUnMergeHistoryItem : SpreadsheetHistoryItem {
		readonly int sheetId;
		readonly CellRange range;
		List<RegionBounds> removedRegions;
		public CellUnMergeHistoryItem(Worksheet worksheet, CellRange range)
		   : base(worksheet) {
			this.range = range;
			// If the sheet is later removed, GetById finds nothing and redo and undo do nothing.
			this.sheetId = worksheet.SheetId;
		}
		public List<RegionBounds> RemovedRegions { get { return removedRegions; } set { removedRegions = value; } }
		protected override void RedoCore() {
			Worksheet worksheet = Workbook.Sheets.GetById(sheetId);
			if (worksheet == null)
				return;
			// UnmergeCore returns the merged regions it removed, and these are exactly what undo
			// must merge back.
			RemovedRegions = worksheet.MergedCells.UnmergeCore(range);
			worksheet.WebRanges.ChangeRange(range);
		}
		protected override void UndoCore() {
			Worksheet worksheet = Workbook.Sheets.GetById(sheetId);
			// Undo does nothing if no regions were recorded, for example when the sheet was
			// missing at redo time.
			if (worksheet == null || removedRegions == null)
				return;
			foreach (var removed in removedRegions)
				worksheet.MergedCells.AddCore(removed.ToCellRange(worksheet));
			worksheet.WebRanges.ChangeRange(range);
			// The list is cleared so that undo takes effect at most once per redo.
			removedRegions = null;
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(sheetId);
			writer.Write(range);
			// A presence flag is written first, then the count and each region, so a null list and
			// an empty list are serialized differently.
			writer.Write(RemovedRegions != null);
			if (RemovedRegions != null) {
				writer.Write(RemovedRegions.Count);
				for (int i = 0; i < RemovedRegions.Count; i++)
					writer.Write(RemovedRegions[i]);
			}
		}
	}
	public class MergedCellCollectionRangeInsertionHistoryItem : SpreadsheetHistoryItem {
		readonly RegionBounds region;
		readonly InsertCellMode mode;
		/// <summary>
		/// These are the merged ranges deleted by the original insertion. Undo relies on them to
		/// restore the merges.
		/// </summary>
		readonly List<CellRange> deletedRanges;
		public MergedCellCollectionRangeInsertionHistoryItem(Worksheet worksheet, RegionBounds region, InsertCellMode mode, List<CellRange> deletedRanges)
			: base(worksheet) {
			this.region = region;
			this.mode = mode;
			this.deletedRanges = deletedRanges;
		}

		protected override void RedoCore() {
			// This local shadows the field, so the ranges produced by redo are discarded and undo
			// keeps the list captured at construction.
			List<CellRange> deletedRanges;
			Worksheet.MergedCells.ProcessRangeInsertion(region, mode, out deletedRanges);
		}

		protected override void UndoCore() {
			// Undo needs the same region and mode used for the insertion, together with the
			// originally deleted ranges.
			Worksheet.MergedCells.UndoRangeInsertion(region, mode, deletedRanges);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(region);
			writer.Write((byte)mode);
			// The mode is written as a single byte, followed by the deleted ranges as a list.
			writer.WriteCellRangeList(deletedRanges);
		}
	}
	public class MergedCellCollectionRangeRemovalHistoryItem : SpreadsheetHistoryItem {
		readonly RegionBounds region;
		readonly RemoveCellMode mode;
		readonly List<CellRange> deletedRanges;
		/// <summary>
		/// These are the merged ranges changed by the removal. Each records its range, its shift,
		/// its resize and whether it must be resized on undo.
		/// </summary>
		readonly List<CellRangeOnDelWrapper> modifiedRanges;
		public MergedCellCollectionRangeRemovalHistoryItem(Worksheet worksheet, RegionBounds region, RemoveCellMode mode,
			List<CellRange> deletedRanges, List<CellRangeOnDelWrapper> modifiedRanges)
			: base(worksheet) {
			this.region = region;
			this.mode = mode;
			this.deletedRanges = deletedRanges;
			this.modifiedRanges = modifiedRanges;
		}

		protected override void RedoCore() {
			// Both locals shadow the fields, so redo's new results are discarded and undo uses the
			// lists given at construction.
			List<CellRangeOnDelWrapper> modifiedRanges;
			List<CellRange> deletedRanges;
			Worksheet.MergedCells.ProcessRangeRemoval(region, mode, out modifiedRanges, out deletedRanges);
		}

		protected override void UndoCore() {
			// Undo receives the deleted ranges and the modified ranges from construction, together
			// with the original region and mode.
			Worksheet.MergedCells.UndoRangeRemoval(region, mode, deletedRanges, modifiedRanges);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(region);
			writer.Write((byte)mode);
			writer.WriteCellRangeList(deletedRanges);
			// A null list is written as a single false. Otherwise true is written, then the count,
			// then four values per modified range.
			if (modifiedRanges == null)
				writer.Write(false);
			else {
				writer.Write(true);
				writer.Write(modifiedRanges.Count);
				foreach (CellRangeOnDelWrapper modifiedRange in modifiedRanges) {
					// For each entry the fields are written in a fixed order: range, shift,
					// resize, then the undo resize flag.
					writer.Write(modifiedRange.Cellrange);
					writer.Write(modifiedRange.Shift);
					writer.Write(modifiedRange.Resize);
					writer.Write(modifiedRange.NeedResizeOnUndo);
				}
			}
		}
	}
	#endregion
}
