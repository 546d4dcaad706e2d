/*
 * Undo/redo history items for edits to an array formula and to the hash state of the array formula
 * collection. Each item keeps what it needs to replay an edit in either direction. Around each
 * change, it calls the calculation chain's OnBeforeArrayFormulaChanged and
 * OnAfterArrayFormulaChanged. Range changes are split between two items. A Before item applies the
 * new range, and an After item, built once the change is done, reads the formula's OldRange and
 * Range; together they bracket the change with both notifications. Register and Write hand the
 * formula or collection to the history writer by object id.
 */
using System;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;
namespace CYMENEX.SyvoRia.Model {
	/// <summary>
	/// Replaces an array formula's expression without moving its range, so this one item sends both
	/// notifications itself; the expressions are byte arrays applied through ChangeExpressionCore.
	/// </summary>
	public class ArrayFormulaExpressionChangedHistoryItem : SpreadsheetHistoryItem {
		readonly ICell cell;
		readonly ArrayFormula arrayFormula;
		readonly byte[] newFormula;
		readonly byte[] oldFormula;
		public ArrayFormulaExpressionChangedHistoryItem(ICell cell, ArrayFormula arrayFormula, byte[] oldFormula, byte[] newFormula)
			: base(cell.Worksheet) {
			this.cell = cell;
			this.arrayFormula = arrayFormula;
			this.oldFormula = oldFormula;
			this.newFormula = newFormula;
		}
		/// <summary>
		/// Redo and undo run the same OnBefore, change, OnAfter sequence; only the byte array
		/// passed differs.
		/// </summary>
		protected override void RedoCore() {
			Workbook.CalculationChain.OnBeforeArrayFormulaChanged(arrayFormula);
			arrayFormula.ChangeExpressionCore(newFormula);
			Workbook.CalculationChain.OnAfterArrayFormulaChanged(arrayFormula);
		}
		protected override void UndoCore() {
			Workbook.CalculationChain.OnBeforeArrayFormulaChanged(arrayFormula);
			arrayFormula.ChangeExpressionCore(oldFormula);
			Workbook.CalculationChain.OnAfterArrayFormulaChanged(arrayFormula);
		}
		public override object GetTargetObject() {
			return cell;
		}
		/// <summary>
		/// The formula is registered with the writer so that Write can refer to it through
		/// GetObjectId.
		/// </summary>
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(arrayFormula);
		}
		/// <summary>
		/// Fields follow the base data in a fixed order: formula id, new expression, old
		/// expression.
		/// </summary>
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(arrayFormula));
			writer.Write(newFormula);
			writer.Write(oldFormula);
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
		}
	}
	/// <summary>
	/// First half of a range-and-expression change. Its constructor must run before the formula's
	/// range is altered, because it takes the current Range as the old range.
	/// </summary>
	public class ArrayFormulaBeforeRangeAndExpressionChangedHistoryItem : SpreadsheetHistoryItem {
		readonly ICell cell;
		readonly ArrayFormula arrayFormula;
		readonly byte[] newFormula;
		readonly byte[] oldFormula;
		readonly CellRange newRange;
		/// <summary>
		/// Not readonly because Read replaces it with the range read back from the history stream.
		/// </summary>
		CellRange oldRange;
		public ArrayFormulaBeforeRangeAndExpressionChangedHistoryItem(ICell cell, ArrayFormula arrayFormula, CellRange newRange, byte[] oldFormula, byte[] newFormula)
			: base(cell.Worksheet) {
			this.cell = cell;
			this.arrayFormula = arrayFormula;
			this.newRange = newRange;
			this.oldFormula = oldFormula;
			this.newFormula = newFormula;
			oldRange = arrayFormula.Range;
		}
		/// <summary>
		/// Redo opens the bracket: OnBefore, then the new range and expression are set, with the
		/// old range passed alongside. The matching OnAfter comes from the After item's redo.
		/// </summary>
		protected override void RedoCore() {
			Workbook.CalculationChain.OnBeforeArrayFormulaChanged(arrayFormula);
			arrayFormula.ChangeRangeAndExpressionCore(newRange, oldRange, newFormula);
		}
		/// <summary>
		/// Undo only closes the bracket with OnAfter. The restore and its OnBefore come from the
		/// After item's undo, so that item has to be undone before this one.
		/// </summary>
		protected override void UndoCore() {
			Workbook.CalculationChain.OnAfterArrayFormulaChanged(arrayFormula);
		}
		public override object GetTargetObject() {
			return cell;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(arrayFormula);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(arrayFormula));
			writer.Write(newRange);
			writer.Write(newFormula);
			writer.Write(oldFormula);
			writer.Write(oldRange);
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			oldRange = reader.ReadCellRange(cell.DocumentModel);
		}
	}
	/// <summary>
	/// Second half of the pair, built after the change. It reads OldFormula, OldRange and the
	/// current Range from the formula, so the change must already have set them.
	/// </summary>
	public class ArrayFormulaAfterRangeAndExpressionChangedHistoryItem : SpreadsheetHistoryItem {
		readonly ICell cell;
		readonly ArrayFormula arrayFormula;
		readonly byte[] oldFormula;
		readonly CellRange newRange;
		CellRange oldRange;
		public ArrayFormulaAfterRangeAndExpressionChangedHistoryItem(ICell cell, ArrayFormula arrayFormula)
			: base(cell.Worksheet) {
			this.cell = cell;
			this.arrayFormula = arrayFormula;
			oldFormula = arrayFormula.OldFormula;
			newRange = arrayFormula.Range;
			oldRange = arrayFormula.OldRange;
		}
		protected override void RedoCore() {
			Workbook.CalculationChain.OnAfterArrayFormulaChanged(arrayFormula);
		}
		/// <summary>
		/// Undo opens the bracket with OnBefore and puts back the old range and expression; the
		/// Before item's undo then sends OnAfter.
		/// </summary>
		protected override void UndoCore() {
			Workbook.CalculationChain.OnBeforeArrayFormulaChanged(arrayFormula);
			arrayFormula.ChangeRangeAndExpressionCore(oldRange, newRange, oldFormula);
		}
		public override object GetTargetObject() {
			return cell;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(arrayFormula);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(arrayFormula));
			writer.Write(oldFormula);
			writer.Write(oldRange);
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			oldRange = reader.ReadCellRange(cell.DocumentModel);
		}
	}
	/// <summary>
	/// Same Before/After split as the range-and-expression pair, but only the range moves.
	/// </summary>
	public class ArrayFormulaBeforeRangeChangedHistoryItem : SpreadsheetHistoryItem {
		readonly ICell cell;
		readonly ArrayFormula arrayFormula;
		readonly CellRange newRange;
		CellRange oldRange;
		public ArrayFormulaBeforeRangeChangedHistoryItem(ICell cell, ArrayFormula arrayFormula, CellRange newRange)
			: base(cell.Worksheet) {
			this.cell = cell;
			this.arrayFormula = arrayFormula;
			this.newRange = newRange;
			// Taken here, before the range changes; the After item reads OldRange instead.
			oldRange = arrayFormula.Range;
		}
		protected override void RedoCore() {
			Workbook.CalculationChain.OnBeforeArrayFormulaChanged(arrayFormula);
			arrayFormula.ChangeRangeCore(newRange, oldRange);
		}
		protected override void UndoCore() {
			Workbook.CalculationChain.OnAfterArrayFormulaChanged(arrayFormula);
		}
		public override object GetTargetObject() {
			return cell;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(arrayFormula);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(arrayFormula));
			writer.Write(newRange);
			writer.Write(oldRange);
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			oldRange = reader.ReadCellRange(cell.DocumentModel);
		}
	}
	/// <summary>
	/// Built after the range change. Redo only sends OnAfter, while undo restores oldRange and
	/// opens the bracket that the Before item's undo closes.
	/// </summary>
	public class ArrayFormulaAfterRangeChangedHistoryItem : SpreadsheetHistoryItem {
		readonly ICell cell;
		readonly ArrayFormula arrayFormula;
		readonly CellRange newRange;
		CellRange oldRange;
		public ArrayFormulaAfterRangeChangedHistoryItem(ICell cell, ArrayFormula arrayFormula)
			: base(cell.Worksheet) {
			this.cell = cell;
			this.arrayFormula = arrayFormula;
			oldRange = arrayFormula.OldRange;
			newRange = arrayFormula.Range;
		}
		protected override void RedoCore() {
			Workbook.CalculationChain.OnAfterArrayFormulaChanged(arrayFormula);
		}
		protected override void UndoCore() {
			Workbook.CalculationChain.OnBeforeArrayFormulaChanged(arrayFormula);
			arrayFormula.ChangeRangeCore(oldRange, newRange);
		}
		public override object GetTargetObject() {
			return cell;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(arrayFormula);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(arrayFormula));
			writer.Write(oldRange);
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			oldRange = reader.ReadCellRange(cell.DocumentModel);
		}
	}
	/// <summary>
	/// Redo disables the collection's hash and undo enables it again. The After item below does the
	/// reverse, so the hash is off between the two items in either direction.
	/// </summary>
	public class ArrayFormulaCollectionBeforeRangeChangedHistoryItem : SpreadsheetHistoryItem {
		readonly ArrayFormulaCollection collection;
		public ArrayFormulaCollectionBeforeRangeChangedHistoryItem(ArrayFormulaCollection collection)
			: base(collection.DocumentModelPart) {
			this.collection = collection;
		}
		protected override void RedoCore() {
			collection.DisableHash();
		}
		protected override void UndoCore() {
			collection.EnableHash();
		}
		public override object GetTargetObject() {
			return collection;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(collection);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(collection));
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
		}
	}
	/// <summary>
	/// If undo runs the items in reverse order, this item's DisableHash runs first, and the hash
	/// comes back only with the Before item's undo.
	/// </summary>
	public class ArrayFormulaCollectionAfterRangeChangedHistoryItem : SpreadsheetHistoryItem {
		readonly ArrayFormulaCollection collection;
		public ArrayFormulaCollectionAfterRangeChangedHistoryItem(ArrayFormulaCollection collection)
			: base(collection.DocumentModelPart) {
			this.collection = collection;
		}
		protected override void RedoCore() {
			collection.EnableHash();
		}
		protected override void UndoCore() {
			collection.DisableHash();
		}
		public override object GetTargetObject() {
			return collection;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(collection);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(collection));
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
		}
	}
}
