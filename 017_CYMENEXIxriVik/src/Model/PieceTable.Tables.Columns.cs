/*
 * Implements table column edits as undoable piece-table commands: inserting a column to the left
 * or right of a pattern cell, deleting the columns a selection spans, and deleting cells while
 * moving the cells below them up. Insertion walks every row, finds the cell at a grid column index
 * taken from the pattern cell, and adds a new one-paragraph cell beside it. Column deletion first
 * computes the grid column range common to all selected rows, then removes the matching cells in
 * each row and rebuilds the grid or vertical merging. Each command runs its edits inside a single
 * history transaction.
 */
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model.External;
using System;
using System.Collections.Generic;


namespace CYMENEX.IxriVik.Model
{
	#region PieceTableInsertTableColumnBase (abstract class)

	/// <summary>
	/// Base for column insertion. ExecuteCore calls the three abstract hooks in order:
	/// GetColumnIndex once, then GetCurrentCell and Modify for each row. PatternCell supplies the
	/// table, the column position and the preferred width given to every inserted cell.
	/// </summary>
	public abstract class PieceTablePieceTableInsertColumnBase : PieceTableTableBaseCommand {
		readonly TableCell patternCell;
		readonly bool forceVisible;
		/// <summary>
		/// When forceVisible is true, each paragraph created for a new cell is inserted with
		/// InsertParagraphFlags.ForceVisible.
		/// </summary>
		protected PieceTablePieceTableInsertColumnBase(PieceTable pieceTable, TableCell patternCell, bool forceVisible): base(pieceTable) {
			this.patternCell = patternCell;
			this.forceVisible = forceVisible;
		}
		public TableCell PatternCell { get { return patternCell; } }
		protected bool ForceVisible { get { return forceVisible; } }
		protected override bool SuppressTracking { get { return true; } }
		protected internal abstract int GetColumnIndex();
		protected internal abstract TableCell GetCurrentCell(int columnIndex, TableRow currentRow);
		protected internal abstract void Modify(TableRow currentRow, TableCell currentCell);
		/// <summary>
		/// The integrity check stays off while rows are edited one at a time, because the table is
		/// uneven until every row has its new cell. It is restored before the grid, column spans
		/// and percent widths are normalized.
		/// </summary>
		protected internal override void ExecuteCore() {
			using (HistoryTransaction transaction = new HistoryTransaction(DocumentModel.History)) {
				int columnIndex = GetColumnIndex();
				Table table = PatternCell.Table;
				bool oldSuppressIntegrityCheck = table.SuppressIntegrityCheck;
				table.SuppressIntegrityCheck = true;
				TableRowCollection rows = table.Rows;
				int rowCount = rows.Count;
				for (int i = 0; i < rowCount; i++) {
					TableRow currentRow = rows[i];
					TableCell currentCell = GetCurrentCell(columnIndex, currentRow);
					Modify(currentRow, currentCell);
				}
				table.SuppressIntegrityCheck = oldSuppressIntegrityCheck;
				table.NormalizeTableGrid();
			   table.NormalizeCellColumnSpans();
				NormalizeTableCellWidth(table);
			}
		}
		/// <summary>
		/// When every cell in a row has a percent-type preferred width and the widths add up to
		/// more than 5000 fiftieths (100%), the widths are scaled down in proportion. Example: two
		/// cells of 3000 give a sum of 6000, and each becomes 3000 * 5000 / 6000 = 2500. A row with
		/// any width of another type gets a sum of 0 and is left unchanged.
		/// </summary>
		void NormalizeTableCellWidth(Table table) {
			int rowCount = table.Rows.Count;
			for (int i = 0; i < rowCount; i++) {
				TableRow row = table.Rows[i];
				int cellCount = row.Cells.Count;
				int sumPersentValue = 0;
				for (int j = 0; j < cellCount; j++) {
					TableCell cell = row.Cells[j];
					if (cell.PreferredWidth.Type == WidthUnitType.FiftiethsOfPercent)
						sumPersentValue += cell.PreferredWidth.Value;
					else {
						sumPersentValue = 0;
						break;
					}
				}
				if (sumPersentValue <= 5000)
					continue;
				for (int j = 0; j < cellCount; j++) {
					TableCell cell = row.Cells[j];
					// The multiplication comes before the division so that integer division loses
					// as little as possible.
					int newPreferredPercentValue = cell.PreferredWidth.Value * 5000 / sumPersentValue;
					cell.Properties.PreferredWidth.SetValue(cell.PreferredWidth.Type, newPreferredPercentValue);
				}
			}
		}
		/// <summary>
		/// Adds a new paragraph in front of the current cell's first paragraph and builds a new
		/// cell from that paragraph at the current cell's position in the row. This pushes the
		/// current cell one place to the right.
		/// </summary>
		protected internal virtual void InsertColumnToTheLeft(TableRow currentRow, TableCell currentCell) {
			ParagraphIndex paragraphIndex = currentCell.StartParagraphIndex;
			DocumentLogPosition position = PieceTable.Paragraphs[paragraphIndex].LogPosition;
			// The cells are gathered before the insert, while paragraphIndex still names their
			// first paragraph. The nesting level limits the lookup to cells of this table's level.
			List<TableCell> cells = PieceTable.TableCellsManager.GetCellsByParagraphIndex(paragraphIndex, currentCell.Table.NestedLevel);
			InsertParagraphFlags flags = ForceVisible ? InsertParagraphFlags.ForceVisible : InsertParagraphFlags.None;
			// Without Snap compatibility the new paragraph does not take the numbering of its
			// neighbour.
			if (!PieceTable.SnapCompatibility)
				flags |= InsertParagraphFlags.DontInheritNumbering;
			PieceTable.InsertParagraph(position, flags);
			// After the insert, the cells that started at paragraphIndex move their start forward
			// by one. This leaves the paragraph at paragraphIndex to the new cell.
			ChangeStartParagraphIndexInCells(cells);
			TableCell cell = InsertColumnCore(currentRow, currentCell.IndexInRow, paragraphIndex, paragraphIndex);
			// Properties and style are copied from the cell it displaces. The width then comes
			// from PatternCell, the span is reset to one and vertical merging is cleared, so the
			// new cell stands as a single unmerged column.
			cell.Properties.CopyFrom(currentCell.Properties);
			cell.StyleIndex = currentCell.StyleIndex;
			cell.Properties.PreferredWidth.CopyFrom(PatternCell.PreferredWidth);
			cell.ColumnSpan = 1;
			cell.VerticalMerging = MergingState.None;
		}
		void ChangeStartParagraphIndexInCells(List<TableCell> cells) {
			int count = cells.Count;
			for (int i = 0; i < count; i++) {
				TableCell cell = cells[i];
				PieceTable.ChangeCellStartParagraphIndex(cell, cell.StartParagraphIndex + 1);
			}
		}
		/// <summary>
		/// Adds a paragraph just after the current cell's last paragraph and builds a new cell from
		/// it at IndexInRow + 1.
		/// </summary>
		protected internal virtual void InsertColumnToTheRight(TableRow currentRow, TableCell currentCell) {
			ParagraphIndex paragraphIndex = currentCell.EndParagraphIndex;
			DocumentLogPosition position = PieceTable.Paragraphs[paragraphIndex].EndLogPosition;
			// In Snap mode the paragraph is inserted at the cell's own end position. The cell's
			// end index is then pulled back by one, which leaves paragraph paragraphIndex + 1 to
			// the new cell.
			if (PieceTable.SnapCompatibility) {
				PieceTable.InsertParagraph(position, ForceVisible);
				PieceTable.ChangeCellEndParagraphIndex(currentCell, currentCell.EndParagraphIndex - 1);
			} else {
				// Next is read before the insert. Its start index is then moved forward by one so
				// that it still points at its own first paragraph after the shift.
				TableCell nextCellInNextRow = currentCell.Next;
				PieceTable.InsertParagraph(position + 1, (ForceVisible ? InsertParagraphFlags.ForceVisible : InsertParagraphFlags.None) | InsertParagraphFlags.DontInheritNumbering);
			  if (nextCellInNextRow != null)
					PieceTable.ChangeCellStartParagraphIndex(nextCellInNextRow, nextCellInNextRow.StartParagraphIndex + 1);
			}
			paragraphIndex = paragraphIndex + 1;
			// The following cell is read before the new cell is added to the row. Its properties
			// are preferred as the template, and the current cell's are used only when the current
			// cell is last in the row.
			TableCell currentCellInRow = currentCell.NextCellInRow;
			TableCell cell = InsertColumnCore(currentRow, currentCell.IndexInRow + 1, paragraphIndex, paragraphIndex);
			cell.StyleIndex = currentCell.StyleIndex;
			if (currentCellInRow != null)
				cell.Properties.CopyFrom(currentCellInRow.Properties);
			else
				cell.Properties.CopyFrom(currentCell.Properties);
			cell.Properties.PreferredWidth.CopyFrom(PatternCell.PreferredWidth);
			cell.ColumnSpan = 1;
			cell.VerticalMerging = MergingState.None;
		}
		/// <summary>
		/// A single creation point for new cells, so that subclasses can override how a cell is
		/// built.
		/// </summary>
		protected internal virtual TableCell InsertColumnCore(TableRow row, int insertedIndex, ParagraphIndex start, ParagraphIndex end) {
			TableCell cell = PieceTable.CreateTableCellCore(row, insertedIndex, start, end);
			return cell;
		}
	}
	#endregion

	#region PieceTableInsertTableColumnToTheLeft
	public class PieceTableInsertColumnToTheLeft : PieceTablePieceTableInsertColumnBase {
		public PieceTableInsertColumnToTheLeft(PieceTable pieceTable, TableCell patternCell, bool forceVisible): base(pieceTable, patternCell, forceVisible) {
		}
		/// <summary>
		/// Uses the grid column where the pattern cell begins.
		/// </summary>
		protected internal override int GetColumnIndex() {
			return TableCellVerticalBorderCalculator.GetStartColumnIndex(PatternCell, false);
		}
		protected internal override TableCell GetCurrentCell(int columnIndex, TableRow currentRow) {
			return TableCellVerticalBorderCalculator.GetCellByColumnIndex(currentRow, columnIndex);
		}
		/// <summary>
		/// When a row has no cell at that column, the new cell is placed before the row's last
		/// cell.
		/// </summary>
		protected internal override void Modify(TableRow currentRow, TableCell currentCell) {
			if (currentCell == null)
				currentCell = currentRow.Cells.Last;
			InsertColumnToTheLeft(currentRow, currentCell);
		}
	}
	#endregion 

	#region PieceTableInsertTableColumnToTheRight
	public class PieceTableInsertColumnToTheRight : PieceTablePieceTableInsertColumnBase {
		public PieceTableInsertColumnToTheRight(PieceTable pieceTable, TableCell patternCell, bool forceVisible): base(pieceTable, patternCell, forceVisible) {
		}
		protected internal override int GetColumnIndex() {
			// Uses the last grid column the pattern cell covers. Example: start 2 and ColumnSpan 3
			// give 2 + 3 - 1 = 4.
			return TableCellVerticalBorderCalculator.GetStartColumnIndex(PatternCell, false) + PatternCell.ColumnSpan - 1;
		}
		protected internal override TableCell GetCurrentCell(int columnIndex, TableRow currentRow) {
			return TableCellVerticalBorderCalculator.GetCellByEndColumnIndex(currentRow, columnIndex);
		}
		/// <summary>
		/// When no cell in the row ends at that column, the new cell goes in front of the row's
		/// first cell.
		/// </summary>
		protected internal override void Modify(TableRow currentRow, TableCell currentCell) {
			if (currentCell == null) {
				InsertColumnToTheLeft(currentRow, currentRow.Cells.First);
			} else
				InsertColumnToTheRight(currentRow, currentCell);
		}
	}
	#endregion

	/// <summary>
	/// Deletes the grid columns from StartColumnIndex to EndColumnIndex in every row of the table.
	/// CalculateExecutionParameters must set this range before ExecuteCore runs.
	/// </summary>
	public class PieceTableDeleteTableColumnsCommand : PieceTableTableDocumentServerOwnerCommand {
		readonly Tables.Native.SelectedCellsCollection selectedCells;
		int startColumnIndex;
		int endColumnIndex;
		readonly JoinTablesHelper joinTablesHelper;
		public PieceTableDeleteTableColumnsCommand(PieceTable pieceTable, Tables.Native.SelectedCellsCollection selectedCells, Internal.IInnerRichEditDocumentServerOwner server)
			: base(pieceTable, server) {
			Guard.ArgumentNotNull(selectedCells, "selectedCells");
			this.selectedCells = selectedCells;
			this.joinTablesHelper = new JoinTablesHelper();
		}
		protected internal int StartColumnIndex { get { return startColumnIndex; } set { startColumnIndex = value; } }
		protected internal int EndColumnIndex { get { return endColumnIndex; } set { endColumnIndex = value; } }
		protected override bool SuppressTracking { get { return true; } }
		/// <summary>
		/// Column widths are measured before anything is deleted, so the known-widths path can
		/// rebuild the grid from them afterwards.
		/// </summary>
		protected internal override void ExecuteCore() {
			using (HistoryTransaction transaction = new HistoryTransaction(DocumentModel.History)) {
				Table table = selectedCells.NormalizedFirst.Table;
				// When the selection covers the whole table, the table and its content are deleted
				// and nothing else is done.
				if (selectedCells.IsSelectedEntireTable()) {
					table.PieceTable.DeleteTableWithContent(table, true);
					return;
				}
				TableRowCollection rows = table.Rows;
				int rowCount = rows.Count;
				List<List<TableCell>> deletedCellsCollection = new List<List<TableCell>>();
				TableColumnWidthCalculator widthCalculator = new TableColumnWidthCalculator(table, DocumentServer);
				TableWidthsContainer container = widthCalculator.CalculateWidths();
				// The lists are built from the last row to the first. Index 0 therefore belongs to
				// the bottom row, and the following loop deletes from the bottom up.
				for (int i = rowCount - 1; i >= 0; i--) {
					TableRow row = rows[i];
					List<TableCell> deletedCells = TableCellVerticalBorderCalculator.GetCellsByIntervalColumnIndex(row, StartColumnIndex, EndColumnIndex);
					deletedCellsCollection.Add(deletedCells);
				}
				bool isColumnWidthAffected = IsColumnWidthAffected(table, deletedCellsCollection);
				for (int j = 0; j < rowCount; j++) {
					List<TableCell> deletedCells = deletedCellsCollection[j];
					DeleteCellsWithContent(deletedCells, container, isColumnWidthAffected);
				}
				// In the known-widths path, each remaining grid column becomes one interval in
				// model units. These intervals are merged back into the table as its new grid.
				if (!isColumnWidthAffected) {
					TableColumnKnownWidthCalculator widthKnownCalculator = new TableColumnKnownWidthCalculator(table, container);
					TableGridMerger merger = new TableGridMerger(new Table[] { table });
					Tables.Native.TableGrid grid = new Tables.Native.TableGrid(CalculateTableGridIntervals(widthKnownCalculator.GetTableGridColumns()));
					merger.MergeGrids(new Tables.Native.TableGrid[] { grid }, new int[] { table.Rows.Count });
				}
				NormalizeCellVerticalMerging(table);
			   table.NormalizeCellColumnSpans();
			}
		}
		/// <summary>
		/// Widths count as affected only when the deletion reaches the table's last cell and the
		/// next table is one JoinTablesHelper says should be joined to this one. In that case, the
		/// cell-delete commands recalculate widths themselves.
		/// </summary>
		bool IsColumnWidthAffected(Table table, List<List<TableCell>> deletedCellsCollection) {
			return ContainsLastTableCell(table, deletedCellsCollection) && HasSameNeighboringTable(table);
		}
		bool HasSameNeighboringTable(Table table) {
			// This is the paragraph that directly follows the table. When it lies past the last
			// paragraph, or does not belong to a cell, there is no neighbouring table.
			ParagraphIndex endParagraphIndex = table.LastRow.LastCell.EndParagraphIndex + 1;
			if (endParagraphIndex.ToInt() >= PieceTable.Paragraphs.Count)
				return false;
			TableCell nextCell = PieceTable.Paragraphs[endParagraphIndex].GetCell();
			if (nextCell == null)
				return false;
			return joinTablesHelper.IsNeedJoinTables(table, nextCell.Table);
		}
		bool ContainsLastTableCell(Table table, List<List<TableCell>> deletedCellsCollection) {
			TableCell lastCell = table.LastRow.LastCell;
			foreach (List<TableCell> cells in deletedCellsCollection) {
				foreach (TableCell cell in cells)
					if (cell == lastCell)
						return true;
			}
			return false;
		}
		List<Tables.Native.TableGridInterval> CalculateTableGridIntervals(Tables.Native.TableGridColumnCollection tableGridColumnCollection) {
			List<Tables.Native.TableGridInterval> list = new List<Tables.Native.TableGridInterval>();
			int count = tableGridColumnCollection.Count;
			for (int i = 0; i < count; i++)
				list.Add(new Tables.Native.TableGridInterval(tableGridColumnCollection[i].Width, 1, Tables.Native.TableGridIntervalType.ModelUnit));
			return list;
		}
		/// <summary>
		/// When the list covers a whole row, the row is deleted, or the whole table when it is the
		/// only row. Otherwise each cell is deleted on its own, from last to first, so that the
		/// indices of the cells still waiting are not shifted.
		/// </summary>
		protected internal void DeleteCellsWithContent(List<TableCell> cells, TableWidthsContainer container, bool isColumnWidthAffected) {
			int count = cells.Count;
			if (count == 0)
				return;
			if (IsSelectedEntireRow(cells)) {
				TableRow row = cells[0].Row;
				if (row.Table.Rows.Count == 1)
					PieceTable.DeleteTableWithContent(row.Table, true);
				else {
					Table table = row.Table;
					PieceTable.DeleteTableRowWithContent(row, true);
					table.NormalizeCellColumnSpans(false);
				}
			}
			else {
				for (int i = count - 1; i >= 0; i--) {
					TableCell cell = cells[i];
					// A continuing merged cell whose IndexInRow is -1 is skipped.
					if (cell.VerticalMerging == MergingState.Continue && cell.IndexInRow == -1)
					  continue;
					PieceTableDeleteTableCellWithContentCommand command = CreateDeleteTableCellWithContentCommand(cell, container, isColumnWidthAffected);
					// Vertical-merge and span cleanup are turned off for each cell, because
					// ExecuteCore normalizes the whole table once every row is done.
					command.CanNormalizeCellVerticalMerging = false;
					command.UseDeltaBetweenColumnsUpdate = false;
					command.CollectVerticalSpanCells = false;
					command.ForceRunsRemoving = true;
					command.Execute();
				}
			}
		}
		/// <summary>
		/// Without affected widths, the known-widths variant receives the container measured before
		/// deletion.
		/// </summary>
		PieceTableDeleteTableCellWithContentCommand CreateDeleteTableCellWithContentCommand(TableCell currentCell, TableWidthsContainer container, bool isColumnWidthAffected) {
			if (isColumnWidthAffected)
				return new PieceTableDeleteTableCellWithContentCommand(PieceTable, currentCell, DocumentServer);
			else
				return new PieceTableDeleteTableCellWithContentKnownWidthsCommand(PieceTable, currentCell, DocumentServer, container);
		}
		/// <summary>
		/// Relies on the list being in row order and non-empty; DeleteCellsWithContent returns on
		/// an empty list before calling this.
		/// </summary>
		protected internal bool IsSelectedEntireRow(List<TableCell> cells) {
			TableCell firstCell = cells[0];
			TableCell lastCell = cells[cells.Count - 1];
			TableRow row = firstCell.Row;
			return row.FirstCell == firstCell && row.LastCell == lastCell;
		}
		/// <summary>
		/// Takes the column range of the first selected row, then narrows it to the overlap of all
		/// selected rows: the start is the largest start and the end the smallest end. Example:
		/// rows covering columns 1–4 and 2–5 give 2–4.
		/// </summary>
		protected internal override void CalculateExecutionParameters() {
			TableCell firstCell = selectedCells.NormalizedFirst.NormalizedStartCell;
			TableCell lastCell = selectedCells.NormalizedFirst.NormalizedEndCell;
			StartColumnIndex = GetStartColumnIndex(firstCell);
			EndColumnIndex = GetEndColumnIndex(lastCell);
			int lastSelectedRowIndex = selectedCells.GetBottomRowIndex();
			for (int rowIndex = selectedCells.GetTopRowIndex(); rowIndex <= lastSelectedRowIndex; rowIndex++) {
				firstCell = selectedCells[rowIndex].NormalizedStartCell;
				lastCell = selectedCells[rowIndex].NormalizedEndCell;
				StartColumnIndex = Algorithms.Max(StartColumnIndex, GetStartColumnIndex(firstCell));
				EndColumnIndex = Algorithms.Min(EndColumnIndex, GetEndColumnIndex(lastCell));
			}
		}
		protected internal int GetStartColumnIndex(TableCell firstCell) {
			return TableCellVerticalBorderCalculator.GetStartColumnIndex(firstCell, false);
		}
		protected internal int GetEndColumnIndex(TableCell lastCell) {
			// The end column is the start plus ColumnSpan minus one, the last grid column the cell
			// covers.
			return TableCellVerticalBorderCalculator.GetStartColumnIndex(lastCell, false) + lastCell.ColumnSpan - 1;
		}
		/// <summary>
		/// Rows are checked from bottom to top, so deleting a row in
		/// isAllCellsVerticalMergingContinue does not shift the rows still to be checked. A Restart
		/// with no Continue below it is cleared. A Continue with nothing merged above becomes None
		/// when nothing continues below, or Restart when something does.
		/// </summary>
		protected internal virtual void NormalizeCellVerticalMerging(Table table) {
			TableRowCollection rows = table.Rows;
			int lastRowIndex = rows.Count - 1;
			for (int rowIndex = lastRowIndex; rowIndex >= 0; rowIndex--) {
				TableRow row = rows[rowIndex];
				TableCellCollection cells = row.Cells;
				int cellCount = cells.Count;
				if (isAllCellsVerticalMergingContinue(cells))
					continue;
				for (int cellIndex = 0; cellIndex < cellCount; cellIndex++) {
					TableCell cell = cells[cellIndex];
					MergingState state = cell.VerticalMerging;
					if (state == MergingState.None)
						continue;
					int cellStart = cell.GetStartColumnIndexConsiderRowGrid();
					TableRow nextRow = row.Next;
					if (state == MergingState.Restart) {
						if (nextRow == null) {
							cell.Properties.VerticalMerging = MergingState.None;
							continue;
						}
						TableCell currentCell = TableCellVerticalBorderCalculator.GetCellByStartColumnIndex(nextRow, cellStart, false);
						if (currentCell == null || currentCell.VerticalMerging != MergingState.Continue)
							cell.Properties.VerticalMerging = MergingState.None;
					}
					else {
						TableRow prevRow = row.Previous;
						TableCell prevCell = prevRow != null ? TableCellVerticalBorderCalculator.GetCellByStartColumnIndex(prevRow, cellStart, false) : null;
						TableCell nextCell = nextRow != null ? TableCellVerticalBorderCalculator.GetCellByStartColumnIndex(nextRow, cellStart, false) : null;
						if ((prevCell == null || prevCell.VerticalMerging == MergingState.None) && (nextCell == null || nextCell.VerticalMerging != MergingState.Continue)) {
							cell.Properties.VerticalMerging = MergingState.None;
							continue;
						}
						if ((prevCell == null || prevCell.VerticalMerging == MergingState.None) && nextCell != null && nextCell.VerticalMerging == MergingState.Continue)
							cell.Properties.VerticalMerging = MergingState.Restart;
					}
				}
			}
		}
		/// <summary>
		/// Besides answering the test, this deletes the row when every cell in it is a
		/// vertical-merge continuation, and then returns true so the caller skips that row.
		/// </summary>
		protected internal virtual bool isAllCellsVerticalMergingContinue(TableCellCollection cells) {
			int cellCount = cells.Count;
			for (int cellIndex = 0; cellIndex < cellCount; cellIndex++) {
				if (cells[cellIndex].VerticalMerging != MergingState.Continue)
					return false;
			}
			PieceTable.DeleteTableRowWithContent(cells.First.Row, false);
			return true;
		}
	}
	public class PieceTableDeleteTableCellsWithShiftToTheUpCommand : PieceTableTableBaseCommand {
		readonly Tables.Native.SelectedCellsCollection selectedCells;
		public PieceTableDeleteTableCellsWithShiftToTheUpCommand(PieceTable pieceTable, Tables.Native.SelectedCellsCollection selectedCells)
			: base(pieceTable) {
			Guard.ArgumentNotNull(selectedCells, "selectedCells");
			this.selectedCells = selectedCells;
		}
		protected override bool SuppressTracking { get { return true; } }
		/// <summary>
		/// Selected rows are handled from last to first, and cells within a row from end to start,
		/// so that earlier indices stay valid while cells are removed.
		/// </summary>
		protected internal override void ExecuteCore() {
		  using (HistoryTransaction transaction = new HistoryTransaction(DocumentModel.History)) {
				int count = selectedCells.Count;
				for (int i = count - 1; i >= 0; i--) {
					Tables.Native.SelectedCellsIntervalInRow selectedRow = selectedCells[i];
					DeleteSelectedCells(selectedRow);
				}
			}
		}
		protected internal void DeleteSelectedCells(Tables.Native.SelectedCellsIntervalInRow selectedCells) {
			int startCellIndex = selectedCells.NormalizedStartCellIndex;
			int endCellIndex = selectedCells.NormalizedEndCellIndex;
			for (int cellIndex = endCellIndex; cellIndex >= startCellIndex; cellIndex--) {
				TableCell currentCell = selectedCells.Row.Cells[cellIndex];
				PieceTableDeleteTableCellWithShiftToTheUpCoreCommand command = new PieceTableDeleteTableCellWithShiftToTheUpCoreCommand(PieceTable, currentCell);
				command.Execute();
			}
		}
	}
	public class PieceTableDeleteTableCellWithShiftToTheUpCoreCommand : PieceTableTableBaseCommand {
		readonly TableCell cell;
		public PieceTableDeleteTableCellWithShiftToTheUpCoreCommand(PieceTable pieceTable, TableCell cell)
			: base(pieceTable) {
			this.cell = cell;
		}
		protected override bool SuppressTracking { get { return true; } }
		/// <summary>
		/// Runs the one-cell shift for every row from the cell's row to the bottom, each time
		/// taking the cell at the same grid column.
		/// </summary>
		protected internal override void ExecuteCore() {
			Table table = cell.Table;
			int columnIndex = table.GetCellColumnIndexConsiderRowGrid(cell);
			int lastRowIndex = table.Rows.Count;  
			for (int rowIndex = cell.RowIndex; rowIndex < lastRowIndex; rowIndex++) {
				TableCell currentCell = table.GetCell(rowIndex, columnIndex);
				PieceTableDeleteOneTableCellWithShiftToTheUpCommand command = new PieceTableDeleteOneTableCellWithShiftToTheUpCommand(PieceTable, currentCell);
				command.Execute();
			}
		}
	}
	/// <summary>
	/// Removes one cell's content while shifting upward. In the last row, the cell's content is
	/// only deleted, because there is no row below.
	/// </summary>
	public class PieceTableDeleteOneTableCellWithShiftToTheUpCommand : PieceTableMergeTwoTableCellsVerticallyCommand {
		readonly RunInfo runInfo;
		public PieceTableDeleteOneTableCellWithShiftToTheUpCommand(PieceTable pieceTable, TableCell cell)
			: base(pieceTable, cell) {
			// The cell's run range is captured when the command is built, before any edit runs.
			runInfo = PieceTable.GetRunInfoByTableCell(PatternCell);
		}
		protected internal override void ExecuteCore() {
			if (PatternCell.Row.IsLastRowInTable)
				DeleteContentInCell(false);
			else
				base.ExecuteCore();
		}
		/// <summary>
		/// Instead of adjusting paragraphs, the base step clears the whole pattern cell range with
		/// forced run removal.
		/// </summary>
		protected internal override void FixParagraphsInPatternCell(bool needDeleteFirstParagraphInCell, bool needDeleteLastParagraphInCell) {
			DeleteContentInCell(true);
		}
		protected internal virtual void DeleteContentInCell(bool forceRunsRemoving) {
			DocumentLogPosition startPos = runInfo.Start.LogPosition;
			// The range is inclusive of both ends. Example: start 10 and end 14 give a length of
			// 5.
			int length = (int)(runInfo.End.LogPosition - startPos + 1);
			DeleteContentFlags flags = DeleteContentFlags.None;
			if (forceRunsRemoving)
				flags = DeleteContentFlags.ForceRunsRemoving;
			PieceTable.DeleteContent(startPos, length, flags);
		}
		/// <summary>
		/// Left empty, so the base step changes no cell properties.
		/// </summary>
		protected internal override void UpdateProperties(TableCell nextCell) {
		}
	}
	/// <summary>
	/// Deletes a cell and its content. By default it also deletes the cells vertically spanned with
	/// it, normalizes vertical merging and updates the grid by column deltas. Each of these can be
	/// switched off through the properties.
	/// </summary>
	public class PieceTableDeleteTableCellWithContentCommand : PieceTableTableDocumentServerOwnerCommand {
		readonly TableCell deletedCell;
		bool canNormalizeCellVerticalMerging;
		bool useDeltaBetweenColumnsUpdate;
		bool collectVerticalSpanCells;
		public PieceTableDeleteTableCellWithContentCommand(PieceTable pieceTable, TableCell deletedCell, Internal.IInnerRichEditDocumentServerOwner server)
			: base(pieceTable, server) {
			this.deletedCell = deletedCell;
			this.canNormalizeCellVerticalMerging = true;
			this.useDeltaBetweenColumnsUpdate = true;
			this.collectVerticalSpanCells = true;
		}
		public bool CanNormalizeCellVerticalMerging { get { return canNormalizeCellVerticalMerging; } set { canNormalizeCellVerticalMerging = value; } }
		public bool UseDeltaBetweenColumnsUpdate { get { return useDeltaBetweenColumnsUpdate; } set { useDeltaBetweenColumnsUpdate = value; } }
		public bool CollectVerticalSpanCells { get { return collectVerticalSpanCells; } set { collectVerticalSpanCells = value; } }
		public bool ForceRunsRemoving { get; set; }
		protected override bool SuppressTracking { get { return true; } }
		protected internal override void ExecuteCore() {
		  using (HistoryTransaction transaction = new HistoryTransaction(DocumentModel.History)) {
		  Table table = deletedCell.Table;
			  bool oldSuppressIntegrityCheck = table.SuppressIntegrityCheck;
			  table.SuppressIntegrityCheck = true;
			  // Grid columns are measured before the content is deleted, so the normalizer can
			  // work from the layout as it was before deletion.
			  int columnIndex = deletedCell.GetStartColumnIndexConsiderRowGrid();
			  List<TableCell> cells;
			  if (CollectVerticalSpanCells)
				  cells = TableCellVerticalBorderCalculator.GetVerticalSpanCells(deletedCell, columnIndex, false);
			  else
				  cells = new List<TableCell>() { deletedCell };
			  ITableColumnWidthCalculator columnWidthCalculator = CreateTableColumnWidthCalculator(table);
			  NormalizeTableGridAfterDeleteCellHelper normalizer = new NormalizeTableGridAfterDeleteCellHelper(table, cells, columnWidthCalculator.GetTableGridColumns(), useDeltaBetweenColumnsUpdate);
			  // Cells are deleted from last to first. Each deletion removes the range from the
			  // cell's first run to its last run, inclusive.
			  for (int i = cells.Count - 1; i >= 0; i--) {
				  TableCell currentCell = cells[i];
				  if (CanNormalizeCellVerticalMerging)
					  normalizer.NormalizeVerticalMerging(currentCell);
				  RunInfo runInfo = PieceTable.GetRunInfoByTableCell(currentCell);
				  DocumentLogPosition startPos = runInfo.Start.LogPosition;
				  DeleteContentFlags flags = DeleteContentFlags.AllowPartiallyDeletingField | DeleteContentFlags.AllowDeleteTableCells;
				  if (ForceRunsRemoving)
					  flags |= DeleteContentFlags.ForceRunsRemoving;
				  PieceTable.DeleteContent(startPos, (int)(runInfo.End.LogPosition - startPos + 1), flags);
			  }
			  // Once the table has been deleted, the normalization steps are skipped.
			  if (table.IsDeleted)
				  return;
			  table.SuppressIntegrityCheck = oldSuppressIntegrityCheck;
			  normalizer.NormalizeColumnSpans();
			  if (CanNormalizeCellVerticalMerging)
				  table.NormalizeRows();
			  table.NormalizeTableGrid();
			  table.NormalizeCellColumnSpans(false);
			  normalizer.NormalizeWidthAfter(table);
			  // The grid is shrunk only in the column-delta mode.
			  if (useDeltaBetweenColumnsUpdate)
				  table.TryShrinkTableGrid();
		  }
		}
		/// <summary>
		/// Virtual, so that a derived command can supply another width calculator.
		/// </summary>
		protected virtual ITableColumnWidthCalculator CreateTableColumnWidthCalculator(Table table) {
			return new TableColumnWidthCalculator(table, DocumentServer);
		}
	}
}
