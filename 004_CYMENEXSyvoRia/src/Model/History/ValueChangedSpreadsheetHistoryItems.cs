/*
 * History items for table edits: inserting and removing columns, renaming columns, the totals-row
 * flag, and format indexes on tables, table columns and table style elements. Each pairs UndoCore
 * and RedoCore, which set model state directly. Most also serialize their own fields after the
 * base ones through Write and Read, and the column items register the column object so it can be
 * written by id. The index-change items call SetIndexCore with OldIndex on undo and NewIndex on
 * redo, and a static accessor chooses which index of the object is set.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model.History {
	/// <summary>
	/// Undo removes whatever sits at index and redo puts the stored column back there, so the pair
	/// stays consistent only while index still refers to this column between the two calls.
	/// </summary>
	public class TableInsertColumnHistoryItem : SpreadsheetHistoryItem {
		readonly TableColumn column;
		readonly int index;
		readonly Table table;
		public TableInsertColumnHistoryItem(Table table, TableColumn column, int index) : base(table.Worksheet) {
			this.index = index;
			this.table = table;
			this.column = column;
		}
		internal TableColumn Column { get { return column; } }
		internal int Index { get { return index; } }
		internal Table Table { get { return table; } }
		protected override void UndoCore() {
			table.Columns.RemoveAt(index);
		}
		protected override void RedoCore() {
			table.Columns.Insert(index, column);
		}
		public override object GetTargetObject() {
			return table;
		}
		/// <summary>
		/// Registering the column lets Write refer to it by the id that GetObjectId returns.
		/// </summary>
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(column);
		}
		/// <summary>
		/// The full column object is written only for the undone state;
		/// TableColumnRemoveAtHistoryItem writes it in the opposite case.
		/// </summary>
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			if (undone)
				writer.WriteObject(column);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(index);
			writer.Write(writer.GetObjectId(column));
		}
	}
	/// <summary>
	/// The removed column is captured when RedoCore runs, not at construction. For example, with 3
	/// columns and index 3, redo stores null and removes nothing, and undo then skips the insert.
	/// </summary>
	public class TableColumnRemoveAtHistoryItem : SpreadsheetHistoryItem {
		readonly int index;
		readonly Table table;
		TableColumn column;
		public TableColumnRemoveAtHistoryItem(Table table, int index) : base(table.Worksheet) {
			this.index = index;
			this.table = table;
		}
		internal TableColumn Column { get { return column; } }
		internal int Index { get { return index; } }
		internal Table Table { get { return table; } }
		protected override void UndoCore() {
			if (column != null)
				table.Columns.Insert(index, column);
		}
		protected override void RedoCore() {
			if (index >= 0 && index < table.Columns.Count) {
				column = table.Columns[index];
				table.Columns.RemoveAt(index);
			}
			else
				column = null;
		}
		public override object GetTargetObject() {
			return table;
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(column);
		}
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			if (!undone)
				writer.WriteObject(column);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(index);
			writer.Write(writer.GetObjectId(column));
		}
		/// <summary>
		/// The column is looked up by the id that Write stored. If that id does not map to a
		/// TableColumn, the as cast leaves column null and UndoCore does nothing.
		/// </summary>
		public override void Read(CYMENEX.Office.History.IHistoryReader reader) {
			base.Read(reader);
			int columnId = reader.ReadInt32();
			column = reader.GetObject(columnId) as TableColumn;
		}
	}
	/// <summary>
	/// Keys of the dictionary are old names and values are new names, so undo applies the keys and
	/// redo applies the values. The i-th entry goes to renamedColumnPositions[i], which relies on
	/// the dictionary enumerating in the same order as that list. Both properties must be set
	/// before undo or redo, since a null dictionary or list throws there. Because keys are unique,
	/// two renamed columns cannot share an old name.
	/// </summary>
	public class ChangeTableColumnNamesHistoryItem : SpreadsheetHistoryItem {
		readonly Table table;
		Dictionary<string, string> tableColumnsNamesRenamed;
		IList<int> renamedColumnPositions;
		bool shouldUpdateColumnCells;
		public ChangeTableColumnNamesHistoryItem(Table table) : base(table.Worksheet) {
			this.table = table;
		}
		public Dictionary<string, string> TableColumnsNamesRenamed { get { return tableColumnsNamesRenamed; } set { tableColumnsNamesRenamed = value; } }
		public IList<int> RenamedColumnPositions { get { return renamedColumnPositions; } set { renamedColumnPositions = value; } }
		public bool ShouldUpdateColumnCells { get { return shouldUpdateColumnCells; } set { shouldUpdateColumnCells = value; } }
		/// <summary>
		/// Every affected column is unhooked and removed from the name hash before any of them is
		/// renamed. RenameColumnCore then re-adds each one straight after its own rename.
		/// </summary>
		protected override void UndoCore() {
			OnBeforeChangeColumnNames();
			RenameColumns(tableColumnsNamesRenamed.Keys);
		}
		protected override void RedoCore() {
			OnBeforeChangeColumnNames();
			RenameColumns(tableColumnsNamesRenamed.Values);
		}
		public override object GetTargetObject() {
			return table;
		}
		void RenameColumns(ICollection<string> newColumnNames) {
			if (shouldUpdateColumnCells)
				RenameColumnsWithUpdateCells(newColumnNames);
			else
				RenameColumnsWithoutUpdateCells(newColumnNames);
		}
		/// <summary>
		/// index walks renamedColumnPositions in step with the enumerated names. Each rename is
		/// followed by writing the new name into that column's header cell.
		/// </summary>
		void RenameColumnsWithUpdateCells(ICollection<string> newColumnNames) {
			int index = 0;
			foreach (string name in newColumnNames) {
				int position = renamedColumnPositions[index];
				RenameColumnCore(position, name);
				SetCellValue(position, name);
				index++;
			}
		}
		void RenameColumnsWithoutUpdateCells(ICollection<string> newColumnNames) {
			int index = 0;
			foreach (string name in newColumnNames) {
				int position = renamedColumnPositions[index];
				RenameColumnCore(position, name);
				index++;
			}
		}
		/// <summary>
		/// The column is resubscribed only after SetNameCore, so the collection's name-changed
		/// handler is not attached while the name is set here.
		/// </summary>
		void RenameColumnCore(int position, string newName) {
			TableColumn column = table.Columns[position];
			column.SetNameCore(newName);
			table.Columns.AddHashKey(column);
			table.Columns.SubscribeOnNameChanged(column);
		}
		void OnBeforeChangeColumnNames() {
			foreach (int position in renamedColumnPositions) {
				TableColumn column = table.Columns[position];
				table.Columns.UnsubscribeOnNameChanged(column);
				table.Columns.RemoveHashKey(column);
			}
		}
		/// <summary>
		/// Reads the cell at offsets (position, 0) relative to the table range. If no cell is found
		/// there, it throws instead of writing.
		/// </summary>
		void SetCellValue(int position, string value) {
			ICell cell = table.Range.TryGetCellRelative(position, 0) as ICell;
			if (cell == null)
				Exceptions.ThrowInvalidOperationException("Table header cell is deleted");
			cell.ReplaceValueByValueCore(value);
		}
		/// <summary>
		/// Layout: a null flag, then the count and key/value pairs; a null flag, then the count and
		/// positions; and finally the update-cells flag. Read must consume the fields in exactly
		/// this order.
		/// </summary>
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(tableColumnsNamesRenamed == null);
			if (tableColumnsNamesRenamed != null) {
				writer.Write(tableColumnsNamesRenamed.Count);
				foreach (KeyValuePair<string, string> keyValue in tableColumnsNamesRenamed) {
					writer.Write(keyValue.Key);
					writer.Write(keyValue.Value);
				}
			}
			writer.Write(renamedColumnPositions == null);
			if (renamedColumnPositions != null) {
				writer.Write(renamedColumnPositions.Count);
				foreach (int position in renamedColumnPositions) {
					writer.Write(position);
				}
			}
			writer.Write(shouldUpdateColumnCells);
		}
		/// <summary>
		/// When a null flag is true, the matching field is left as it was, because no collection is
		/// created for it.
		/// </summary>
		public override void Read(CYMENEX.Office.History.IHistoryReader reader) {
			base.Read(reader);
			if (!reader.ReadBoolean()) {
				int length = reader.ReadInt32();
				tableColumnsNamesRenamed = new Dictionary<string, string>();
				for (int i = 0; i < length; i++)
					tableColumnsNamesRenamed.Add(reader.ReadString(), reader.ReadString());
			}
			if (!reader.ReadBoolean()) {
				int length = reader.ReadInt32();
				renamedColumnPositions = new List<int>();
				for (int i = 0; i < length; i++)
					renamedColumnPositions.Add(reader.ReadInt32());
			}
			shouldUpdateColumnCells = reader.ReadBoolean();
		}
	}
	/// <summary>
	/// Toggles the worksheet data context's ChangingTableTotalsRow flag rather than any table
	/// property.
	/// </summary>
	public class ChangingTableTotalsRowHistoryItem : SpreadsheetBooleanHistoryItem {
		public ChangingTableTotalsRowHistoryItem(Worksheet sheet, bool oldValue, bool newValue) : base(sheet, oldValue, newValue) { }
		WorkbookDataContext Context {
			get {
				return Worksheet.DataContext;
			}
		}
		protected override void RedoCore() {
			Context.ChangingTableTotalsRow = NewValue;
		}
		protected override void UndoCore() {
			Context.ChangingTableTotalsRow = OldValue;
		}
	}
	/// <summary>
	/// Undo and redo both route through SetIndexCore, passing the stripe-size accessor and the
	/// stored change actions.
	/// </summary>
	public class TableStyleElementFormatStripeSizeInfoIndexChangeHistoryItem : TableStyleElementFormatHistoryItem {
		public TableStyleElementFormatStripeSizeInfoIndexChangeHistoryItem(TableStyleElementFormat obj) : base(obj) { }
		protected override void UndoCore() {
			Object.SetIndexCore(TableStyleElementFormat.StripeSizeInfoIndexAccessor, OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(TableStyleElementFormat.StripeSizeInfoIndexAccessor, NewIndex, ChangeActions);
		}
	}
	public class TableStyleElementFormatDifferentialFormatIndexChangeHistoryItem : TableStyleElementFormatHistoryItem {
		public TableStyleElementFormatDifferentialFormatIndexChangeHistoryItem(TableStyleElementFormat obj) : base(obj) { }
		protected override void UndoCore() {
			Object.SetIndexCore(TableStyleElementFormat.DifferentialFormatIndexAccessor, OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(TableStyleElementFormat.DifferentialFormatIndexAccessor, NewIndex, ChangeActions);
		}
	}
	/// <summary>
	/// Guard rejects a null column before the base constructor receives its DocumentModel as the
	/// model part. GetObject returns null, and the subclasses set indexes on Object directly.
	/// </summary>
	public abstract class TableColumnInfoHistoryItem : IndexChangedHistoryItemCore<DocumentModelChangeActions> {
		readonly TableColumn obj;
		static IDocumentModelPart GetModelPart(TableColumn obj) {
			Guard.ArgumentNotNull(obj, "obj");
			return obj.DocumentModel;
		}
		protected TableColumnInfoHistoryItem(TableColumn obj) : base(GetModelPart(obj)) {
			this.obj = obj;
		}
		protected internal TableColumn Object { get { return obj; } }
		public override IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return null;
		}
		public override object GetTargetObject() {
			return obj;
		}
	}
	/// <summary>
	/// elementIndex picks which cell-format accessor TableColumn returns. The single-argument
	/// constructor leaves it at 0 until Read assigns it.
	/// </summary>
	public class TableColumnCellFormatIndexChangeHistoryItem : TableColumnInfoHistoryItem {
		int elementIndex;
		public TableColumnCellFormatIndexChangeHistoryItem(TableColumn obj, int elementIndex) : base(obj) {
			this.elementIndex = elementIndex;
		}
		public TableColumnCellFormatIndexChangeHistoryItem(TableColumn obj) : base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(TableColumn.GetCellFormatIndexAccessor(elementIndex), OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(TableColumn.GetCellFormatIndexAccessor(elementIndex), NewIndex, ChangeActions);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(elementIndex);
		}
		/// <summary>
		/// Follows the base fields and mirrors Write, which appends elementIndex last.
		/// </summary>
		public override void Read(CYMENEX.Office.History.IHistoryReader reader) {
			base.Read(reader);
			elementIndex = reader.ReadInt32();
		}
	}
	/// <summary>
	/// Same shape as the cell-format item, but it goes through TableColumn's differential-format
	/// accessor for elementIndex.
	/// </summary>
	public class TableColumnDifferentialFormatIndexChangeHistoryItem : TableColumnInfoHistoryItem {
		int elementIndex;
		public TableColumnDifferentialFormatIndexChangeHistoryItem(TableColumn obj, int elementIndex) : base(obj) {
			this.elementIndex = elementIndex;
		}
		public TableColumnDifferentialFormatIndexChangeHistoryItem(TableColumn obj) : base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(TableColumn.GetDifferentialFormatIndexAccessor(elementIndex), OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(TableColumn.GetDifferentialFormatIndexAccessor(elementIndex), NewIndex, ChangeActions);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(elementIndex);
		}
		public override void Read(CYMENEX.Office.History.IHistoryReader reader) {
			base.Read(reader);
			elementIndex = reader.ReadInt32();
		}
	}
	/// <summary>
	/// Has no element index and does not serialize extra fields, because it sets a single
	/// apply-flags index on the column.
	/// </summary>
	public class TableColumnInfoApplyFlagsIndexChangeHistoryItem : TableColumnInfoHistoryItem {
		public TableColumnInfoApplyFlagsIndexChangeHistoryItem(TableColumn obj) : base(obj) { }
		protected override void UndoCore() {
			Object.SetIndexCore(TableColumn.TableColumnApplyFlagsIndexAccessor, OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(TableColumn.TableColumnApplyFlagsIndexAccessor, NewIndex, ChangeActions);
		}
	}
	/// <summary>
	/// Mirrors TableColumnInfoHistoryItem for a Table: Guard rejects null and the table's
	/// DocumentModel becomes the model part.
	/// </summary>
	public abstract class TableHistoryItem : IndexChangedHistoryItemCore<DocumentModelChangeActions> {
		readonly Table obj;
		static IDocumentModelPart GetModelPart(Table obj) {
			Guard.ArgumentNotNull(obj, "obj");
			return obj.DocumentModel;
		}
		protected TableHistoryItem(Table obj) : base(GetModelPart(obj)) {
			this.obj = obj;
		}
		protected internal Table Object { get { return obj; } }
		public override IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return null;
		}
		public override object GetTargetObject() {
			return obj;
		}
	}
	/// <summary>
	/// The style cache subscription is moved from the current index to the target one before the
	/// index itself is set. That is why undo passes (NewIndex, OldIndex) and redo passes (OldIndex,
	/// NewIndex).
	/// </summary>
	public class TableInfoIndexChangeHistoryItem : TableHistoryItem {
		public TableInfoIndexChangeHistoryItem(Table obj) : base(obj) { }
		protected override void UndoCore() {
			Object.ChangeSubscribeStyleCache(NewIndex, OldIndex);
			Object.SetIndexCore(Table.TableInfoIndexAccessor, OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.ChangeSubscribeStyleCache(OldIndex, NewIndex);
			Object.SetIndexCore(Table.TableInfoIndexAccessor, NewIndex, ChangeActions);
		}
	}
	/// <summary>
	/// Holds elementIndex for the table format items and writes it after the base fields. The
	/// single-argument constructor leaves it at 0 until Read fills it in.
	/// </summary>
	public abstract class TableFormatIndexChangeHistoryItemBase : TableHistoryItem {
		int elementIndex;
		protected TableFormatIndexChangeHistoryItemBase(Table obj, int elementIndex) : base(obj) {
			this.elementIndex = elementIndex;
		}
		protected TableFormatIndexChangeHistoryItemBase(Table obj) : base(obj) {
		}
		protected int ElementIndex { get { return elementIndex; } }
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(elementIndex);
		}
		public override void Read(CYMENEX.Office.History.IHistoryReader reader) {
			base.Read(reader);
			elementIndex = reader.ReadInt32();
		}
	}
	/// <summary>
	/// ElementIndex selects which differential-format index of the table the accessor targets.
	/// </summary>
	public class TableDifferentialFormatIndexChangeHistoryItem : TableFormatIndexChangeHistoryItemBase {
		public TableDifferentialFormatIndexChangeHistoryItem(Table obj, int elementIndex) : base(obj, elementIndex) {
		}
		public TableDifferentialFormatIndexChangeHistoryItem(Table obj) : base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(Table.GetDifferentialFormatIndexAccessor(ElementIndex), OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(Table.GetDifferentialFormatIndexAccessor(ElementIndex), NewIndex, ChangeActions);
		}
	}
	/// <summary>
	/// ElementIndex selects which table cell-format index the accessor targets, following the same
	/// undo/redo pattern as the differential item.
	/// </summary>
	public class TableCellFormatIndexChangeHistoryItem : TableFormatIndexChangeHistoryItemBase {
		public TableCellFormatIndexChangeHistoryItem(Table obj, int elementIndex) : base(obj, elementIndex) {
		}
		public TableCellFormatIndexChangeHistoryItem(Table obj) : base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(Table.GetTableCellFormatIndexAccessor(ElementIndex), OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(Table.GetTableCellFormatIndexAccessor(ElementIndex), NewIndex, ChangeActions);
		}
	}
}
