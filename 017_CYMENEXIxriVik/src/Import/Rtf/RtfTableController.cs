/*
 * Tracks the table, row and cell currently being built while an RTF reader imports tables, through
 * three chained controllers: the table controller owns a row controller, which owns a cell
 * controller, and each keeps a back-reference to its owner. Rows and cells are appended to their
 * collections only when finished, so an unfinished row or cell is one not yet in its owner's
 * collection. Nested tables are entered and left by pushing and popping RtfTableState entries on
 * the reader's TableStack. When a row ends, properties from the reader are copied onto the table,
 * the row and its cells.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Linq;
using CYMENEX.IxriVik.Import.Rtf.Tables;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.Rtf {
	/// <summary>
	/// The constructor builds the row controller through a virtual factory, so an override of
	/// CreateRowController runs before a derived constructor body.
	/// </summary>
	public class RtfTableController {
		#region Fields
		readonly RtfTableReader reader;
		/// <summary>
		/// Null until the first table is created and again after Reset; ChangeTable reads its
		/// NestingLevel, so a table must exist before it is called.
		/// </summary>
		RtfTable currentTable;
		readonly RtfTableRowController rowController;
		#endregion
		public RtfTableController(RtfTableReader reader) {
			this.reader = reader;
			this.rowController = CreateRowController();
		}
		public RtfTableReader Reader { get { return reader; } }
		public RtfTable CurrentTable { get { return currentTable; } }
		public RtfTableRowController RowController { get { return rowController; } }
		#region Factory Methods
		protected internal virtual RtfTableRowController CreateRowController() {
			return new RtfTableRowController(this);
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Compares the requested nesting level with the current table's level. For example,
		/// current level 1 and requested 3 gives 2, so two nested tables are opened; requested 0
		/// from level 2 gives -2, so two parents are popped; equal levels end this table and start
		/// a sibling.
		/// </summary>
		public virtual void ChangeTable(int nestingLevel) {
			int nestedTables = nestingLevel - CurrentTable.NestingLevel;
			if (nestedTables > 0)
				CreateNestedTable(nestedTables);
			else if (nestedTables < 0)
				PopParentTable(nestedTables);
			else {
				// The parent cell is captured first because the parameterless CreateCurrentTable
				// would use the current cell of the table being finished, which would nest the
				// sibling one level too deep.
				RtfTableCell parentCell = CurrentTable.ParentCell;
				FinishTable();
				CreateCurrentTable(parentCell);
			}
		}
		/// <summary>
		/// Depth may be negative; only its magnitude is used. Pops up to that many states, stopping
		/// early if the stack empties, and restores only the last one popped. For example, depth -2
		/// with three stacked states pops two and restores the second. If nothing is popped,
		/// nothing changes.
		/// </summary>
		public virtual void PopParentTable(int depth) {
			int count = Math.Abs(depth);
			RtfTableState state = null;
			for (int i = 0; i < count && Reader.TableStack.Count > 0; i++)
				state = Reader.TableStack.Pop();
			if (state == null)
				return;
			this.currentTable = state.Table;
			Reader.RestoreProperties(state);
			// Row and cell controllers are pointed back at the restored table's last row and cell,
			// which requires the table to have at least one row.
			RowController.AssignLastRowAsCurrent();
		}
		/// <summary>
		/// Each level first finishes the current cell and row so they are recorded in the outer
		/// table, then saves the table and reader state, then opens a table whose parent cell is
		/// that just-finished cell. With depth above 1, later passes also finish the empty first
		/// row of each intermediate table.
		/// </summary>
		protected internal virtual void CreateNestedTable(int depth) {
			for (int i = 0; i < depth; i++) {
				FinishTable();
				Reader.TableStack.Push(new RtfTableState(currentTable, Reader));
				CreateCurrentTable();
			}
		}
		protected internal virtual void CreateCurrentTable() {
			CreateCurrentTable(RowController.CellController.CurrentCell);
		}
		/// <summary>
		/// A table with a parent cell is added to that cell's entry in ParentCellMap, which is
		/// created on the first child. Every table also goes into Reader.Tables. A first row and
		/// cell are then started.
		/// </summary>
		void CreateCurrentTable(RtfTableCell parentCell) {
			this.currentTable = new RtfTable(reader.Importer);
			currentTable.ParentCell = parentCell;
			if (parentCell != null) {
				RtfTableCollection currentTables;
				if (!Reader.ParentCellMap.TryGetValue(parentCell, out currentTables)) {
					currentTables = new RtfTableCollection();
					Reader.ParentCellMap.Add(parentCell, currentTables);
				}
				currentTables.Add(currentTable);
			}
			Reader.Tables.Add(currentTable);
			RowController.StartNewRow();
		}
		/// <summary>
		/// Unlike CreateCurrentTable, this sets no parent cell, no map entry and no new row;
		/// SplitTables calls it and then moves the existing current row into the new table.
		/// </summary>
		protected internal void ChangeCurrentTable() {
			this.currentTable = new RtfTable(reader.Importer);
			Reader.Tables.Add(currentTable);
		}
		/// <summary>
		/// Records the current cell and row without assigning any properties, because it calls
		/// FinishRowCore rather than FinishRow.
		/// </summary>
		public virtual void FinishTable() {
			RowController.CellController.FinishCell();
			RowController.FinishRowCore();
		}
		public virtual void Reset() {
			this.currentTable = null;
			RowController.Reset();
		}
		#endregion
	}
	#region RtfTableRowController
	/// <summary>
	/// Manages the row currently being built and assigns row and cell properties to it when the row
	/// ends.
	/// </summary>
	public class RtfTableRowController {
		#region Fields
		readonly RtfTableController tableController;
		RtfTableRow currentRow;
		readonly RtfTableCellController cellController;
		#endregion
		public RtfTableRowController(RtfTableController tableController) {
			this.tableController = tableController;
			this.cellController = CreateCellController();
		}
		public RtfTableRow CurrentRow { get { return currentRow; } }
		public RtfTableCellController CellController { get { return cellController; } }
		protected internal RtfTableController TableController { get { return tableController; } }
		#region Factory methods
		protected internal virtual RtfTableCellController CreateCellController() {
			return new RtfTableCellController(this);
		}
		#endregion
		#region Public methods
		/// <summary>
		/// RemoveBrokenContent runs before currentRow is replaced, because it inspects the previous
		/// row.
		/// </summary>
		public virtual void StartNewRow() {
			RtfTable currentTable = tableController.CurrentTable;
			Debug.Assert(currentTable != null);
			RemoveBrokenContent();
			this.currentRow = new RtfTableRow(currentTable, tableController.Reader.Importer);
			CellController.StartNewCell();
		}
		/// <summary>
		/// When the previous row belongs to the current table and has cells, deletes the paragraphs
		/// lying strictly between its last cell's end paragraph and the importer's current
		/// paragraph. For example, with the last cell ending at paragraph 5 and the position at
		/// paragraph 9, paragraphs 6 to 8 are deleted, from the start of paragraph 6 through the
		/// end of paragraph 8 inclusive (hence +1). With the position at 6 there is nothing
		/// between, so it returns. The importer position is then copied from the cell controller's
		/// Position.
		/// </summary>
		void RemoveBrokenContent() {
			if (currentRow == null || currentRow.Cells.Count == 0 || !object.ReferenceEquals(currentRow.Table, tableController.CurrentTable))
				return;
			ParagraphIndex firstParagraphIndex = currentRow.Cells.Last.EndParagraphIndex;
			ParagraphIndex lastParagraphIndex = tableController.Reader.Importer.Position.ParagraphIndex;
			if (lastParagraphIndex == firstParagraphIndex + 1)
				return;
			PieceTable pieceTable = tableController.Reader.Importer.PieceTable;
			DocumentLogPosition startPosition = tableController.Reader.Importer.PieceTable.Paragraphs[firstParagraphIndex + 1].LogPosition;
			int length = tableController.Reader.Importer.PieceTable.Paragraphs[lastParagraphIndex - 1].EndLogPosition - startPosition + 1;
			pieceTable.DeleteContent(startPosition, length, DeleteContentFlags.None);
			TableController.Reader.Importer.Position.CopyFrom(CellController.Position);
		}
		/// <summary>
		/// True while the row has not been added to the table and holds finished cells or a current
		/// cell with content.
		/// </summary>
		public virtual bool IsCurrentRowNotComplete() {
			return !TableController.CurrentTable.Rows.Contains(CurrentRow) && (CurrentRow.Cells.Count > 0 || CellController.IsCurrentCellNotComplete());
		}
		/// <summary>
		/// True once the row is in the table and has at least one cell.
		/// </summary>
		public virtual bool IsCurrentRowValid() {
			return TableController.CurrentTable.Rows.Contains(CurrentRow) && CurrentRow.Cells.Count > 0;
		}
		public virtual void AssignLastRowAsCurrent() {
			Debug.Assert(TableController.CurrentTable.Rows.Count > 0);
			this.currentRow = TableController.CurrentTable.Rows.Last;
			CellController.AssignLastCellAsCurrent();
		}
		public virtual void FinishRow() {
			FinishRowCore();
			AssignRowProperties();
		}
		/// <summary>
		/// SplitTables may move the row to a new table, so the rows are read again from
		/// TableController.CurrentTable rather than from the local variable. A row that is already
		/// the last row is not added again, so repeated calls are harmless.
		/// </summary>
		protected internal virtual void FinishRowCore() {
			RtfTable currentTable = TableController.CurrentTable;
			Debug.Assert(object.ReferenceEquals(currentRow.Table, currentTable));
			SplitTables(currentTable);
			RtfTableRowCollection rows = TableController.CurrentTable.Rows;
			if (rows.Count == 0 || !object.ReferenceEquals(rows.Last, currentRow)) {
				currentRow.Index = rows.Count;
				Debug.Assert(object.ReferenceEquals(currentRow.Table, TableController.CurrentTable));
				Debug.Assert(!rows.Contains(currentRow));
				rows.Add(currentRow);
			}
		}
		/// <summary>
		/// Splits only when the table already has rows, the current row is not yet among them, and
		/// the table's style index differs from the reader's. For example, a table whose rows use
		/// style 2 followed by a row read with style 5 starts a new table holding that row.
		/// </summary>
		protected internal void SplitTables(RtfTable currentTable) {
			RtfTableRowCollection rows = currentTable.Rows;
			if (rows.Count == 0 || object.ReferenceEquals(rows.Last, currentRow))
				return;
			if (!(currentTable.Properties.TableStyleIndex == TableController.Reader.TableProperties.TableStyleIndex)) {
				TableController.ChangeCurrentTable();
				currentRow.Table = TableController.CurrentTable;
			}
		}
		/// <summary>
		/// Reader table properties are copied only while the table's properties are still
		/// unchanged, so the first finished row sets them; the style index is always overwritten.
		/// Shading is resolved into an index in the document's shading cache before the row
		/// properties are copied, so the copy carries that index.
		/// </summary>
		protected internal virtual void AssignRowProperties() {
			RtfTableReader reader = TableController.Reader;
			RtfTableProperties tableProperties = TableController.CurrentTable.Properties;
			if (!tableProperties.IsChanged()) {
				tableProperties.CopyFrom(reader.TableProperties);
				tableProperties.FloatingPosition.CopyFrom(reader.TableProperties.FloatingPosition);
			}
			tableProperties.TableStyleIndex = reader.TableProperties.TableStyleIndex;
			RtfTableRowProperties properties = reader.RowProperties;
			ShadingInfo shading = ShadingInfo.Create(properties.ShadingPattern, properties.BackColorIndex, properties.ForeColorIndex);
			properties.ShadingInfoIndex = ShadingInfo.GetShadingInfoIndex(reader.Importer.DocumentModel.Cache.ShadingInfoCache, shading);
			currentRow.Properties.CopyFrom(properties);
			currentRow.Properties.FloatingPosition.CopyFrom(properties.FloatingPosition);
			currentRow.Left = properties.Left;
			RtfImporter importer = TableController.Reader.Importer;
			if(importer.Position.CharacterRevisions != null)
				importer.Position.CharacterRevisions.CreateTableRowRevisions(importer, currentRow);
			AssignCellProperties();
		}
		/// <summary>
		/// Throws if the reader has no cell definitions. When the row has more cells than
		/// definitions, leading cells are merged into their successors while keeping at least one.
		/// For example, four cells and two definitions remove cells 0 and 1, and the remaining
		/// first cell takes the start paragraph of the original cell 0. Cell i then receives
		/// definition i; surplus definitions are ignored.
		/// </summary>
		protected internal virtual void AssignCellProperties() {
			RtfTableReader reader = TableController.Reader;
			int count = reader.CellPropertiesCollection.Count;
			if (count == 0)
				RtfImporter.ThrowInvalidRtfFile();
			RtfTableCellCollection row = currentRow.Cells;
			while (row.Count > count && row.Count > 1) {
				row[1].StartParagraphIndex = row[0].StartParagraphIndex;
				row.RemoveAt(0);
			}
			int rowCount = row.Count;
			for (int i = 0; i < rowCount; i++) {
				RtfTableCell cell = currentRow.Cells[i];
				RtfTableCellProperties cellProperties = reader.CellPropertiesCollection[i];
				ShadingInfo shading = ShadingInfo.Create(cellProperties.RtfShadingPattern, cellProperties.BackColorIndex, cellProperties.ForeColorIndex);
				cellProperties.ShadingInfoIndex = ShadingInfo.GetShadingInfoIndex(reader.Importer.DocumentModel.Cache.ShadingInfoCache, shading);
				cell.Right = cellProperties.Right;
				cell.Properties.HorizontalMerging = cellProperties.HorizontalMerging;
				cell.Properties.CopyFrom(cellProperties);
				SetCellBordersStyle(cell.Properties.Borders);
				if (cellProperties.Revisions != null)
					cellProperties.Revisions.CreateRevisions(TableController.Reader.Importer, cell);
			}
		}
		/// <summary>
		/// A border that is not in use and whose style is Nil is set to None; borders in use keep
		/// their style.
		/// </summary>
		void SetCellBordersStyle(TableCellBorders borders) {
			if (!borders.UseBottomBorder && borders.BottomBorder.Style == BorderLineStyle.Nil)
				borders.BottomBorder.Style = BorderLineStyle.None;
			if (!borders.UseTopBorder && borders.TopBorder.Style == BorderLineStyle.Nil)
				borders.TopBorder.Style = BorderLineStyle.None;
			if (!borders.UseLeftBorder && borders.LeftBorder.Style == BorderLineStyle.Nil)
				borders.LeftBorder.Style = BorderLineStyle.None;
			if (!borders.UseRightBorder && borders.RightBorder.Style == BorderLineStyle.Nil)
				borders.RightBorder.Style = BorderLineStyle.None;
		}
		/// <summary>
		/// Clears the current row and, through the cell controller, the current cell.
		/// </summary>
		public virtual void Reset() {
			this.currentRow = null;
			CellController.Reset();
		}
		#endregion
	}
	#endregion
	#region RtfTableCellController
	/// <summary>
	/// Holds the cell currently being built and records the paragraph range it covers.
	/// </summary>
	public class RtfTableCellController {
		#region Fields
		readonly RtfTableRowController rowController;
		RtfTableCell currentCell;
		#endregion
		public RtfTableCellController(RtfTableRowController rowController) {
			this.rowController = rowController;
		}
		public RtfTableCell CurrentCell { get { return currentCell; } }
		protected internal RtfTableRowController RowController { get { return rowController; } }
		/// <summary>
		/// Set from outside this class; RemoveBrokenContent copies it back into the importer
		/// position after deleting content.
		/// </summary>
		public InputPosition Position { get; set; }
		#region Public methods
		/// <summary>
		/// The new cell belongs to the current row but is not added to its cells until FinishCell.
		/// </summary>
		public virtual void StartNewCell() {
			RtfTableRow currentRow = RowController.CurrentRow;
			Debug.Assert(currentRow != null);
			this.currentCell = new RtfTableCell(currentRow, RowController.TableController.Reader.Importer);
		}
		public virtual bool IsCurrentCellNotComplete() {
			return !RowController.CurrentRow.Cells.Contains(CurrentCell) && !CurrentCell.IsEmpty;
		}
		public virtual void AssignLastCellAsCurrent() {
			Debug.Assert(RowController.CurrentRow.Cells.Count > 0);
			this.currentCell = RowController.CurrentRow.Cells.Last;
		}
		/// <summary>
		/// The cell receives its index as the current cell count; a cell that is already last is
		/// not appended again.
		/// </summary>
		public virtual void FinishCell() {
			Debug.Assert(object.ReferenceEquals(currentCell.Row, RowController.CurrentRow));
			RtfTableCellCollection cells = RowController.CurrentRow.Cells;
			if (cells.Count == 0 || !object.ReferenceEquals(cells.Last, currentCell)) {
				currentCell.Index = cells.Count;
				Debug.Assert(object.ReferenceEquals(currentCell.Row, RowController.CurrentRow));
				Debug.Assert(!cells.Contains(currentCell));
				cells.Add(currentCell);
			}
		}
		/// <summary>
		/// Extends the current cell and every enclosing cell, so outer cells span the content of
		/// their nested tables.
		/// </summary>
		public virtual void SetParagraphIndex(ParagraphIndex paragraphIndex) {
			Debug.Assert(paragraphIndex >= ParagraphIndex.Zero);
			SetParagraphIndexCore(CurrentCell, paragraphIndex);
			SetParagraphIndexesToParentCell(paragraphIndex);
		}
		protected internal virtual void SetParagraphIndexesToParentCell(ParagraphIndex paragraphIndex) {
			// Walks from the current table's parent cell up through each enclosing table's parent
			// cell until a top-level table, whose ParentCell is null.
			for (RtfTableCell cell = RowController.TableController.CurrentTable.ParentCell; cell != null; cell = cell.Row.Table.ParentCell) {
				SetParagraphIndexCore(cell, paragraphIndex);
			}
		}
		/// <summary>
		/// A negative start index means unset, so only the first call sets the start while every
		/// call moves the end. For example, calls with 3, 4 and 5 give start 3 and end 5.
		/// </summary>
		protected internal virtual void SetParagraphIndexCore(RtfTableCell cell, ParagraphIndex paragraphIndex) {
			if (cell.StartParagraphIndex < ParagraphIndex.Zero)
				cell.StartParagraphIndex = paragraphIndex;
			cell.EndParagraphIndex = paragraphIndex;
		}
		public virtual void Reset() {
			this.currentCell = null;
		}
		#endregion
	}
	#endregion
}
