/*
 * Coordinates table layout during formatting through a stack of states: a no-table state at the
 * bottom and one table state per open table above it, with nested tables above their parents. Most
 * calls go to the top state only. Row-level notifications go to every state, bottom first and
 * innermost last, while paragraph ends, restarts and rollbacks visit the innermost state first and
 * work outward. Two break collections, kept apart from the stack, record per table and per page
 * and column position a bottom bound for page breaks and an anchor index for unbounded heights.
 * They stay until they are removed for one table or reset.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Tables.Native;

namespace CYMENEX.IxriVik.Layout {
	public class TablesController {
		/// <summary>
		/// Per table, a list sorted by the page index and column index of a view, searched by
		/// binary search for a view's page and column.
		/// </summary>
		class TableBreakCollection {
			readonly Dictionary<Table, SortedList<TableBreak>> tableBreaks = new Dictionary<Table, SortedList<TableBreak>>();
			public void AddTableBreak(TableViewInfo tableViewInfo, int value) {
				SortedList<TableBreak> breaks;
				if (!tableBreaks.TryGetValue(tableViewInfo.Table, out breaks)) {
					breaks = new SortedList<TableBreak>(new BreakPairComparer());
					tableBreaks.Add(tableViewInfo.Table, breaks);
				}
				breaks.SetValue(new TableBreak(tableViewInfo.PageIndex, tableViewInfo.ColumnIndex, value));
			}
			public TableBreakType GetTableBreak(TableViewInfo tableViewInfo, out int value) {
				// Outputs int.MaxValue whenever no entry exists for the table or for the view's
				// page and column.
				value = int.MaxValue;
				SortedList<TableBreak> breaks;
				if (!tableBreaks.TryGetValue(tableViewInfo.Table, out breaks))
					return TableBreakType.NoBreak;
				// A negative index means nothing is stored for this page and column.
				int idx = breaks.BinarySearch(new BreakComparer(tableViewInfo.PageIndex, tableViewInfo.ColumnIndex));
				if (idx < 0)
					return TableBreakType.NoBreak;
				value = breaks[idx].Value;
				return TableBreakType.NextPage;
			}
			public void Remove(Table table) {
				tableBreaks.Remove(table);
			}
			public void Clear() {
				tableBreaks.Clear();
			}
		}
		readonly DocumentFormattingController documentFormattingController;
		readonly Stack<TablesControllerStateBase> states;
		readonly TableBreakCollection tableBreaks;
		/// <summary>
		/// Same structure as tableBreaks, but holds bottom anchor indexes that IsInfinityHeight
		/// reads back.
		/// </summary>
		readonly TableBreakCollection infinityHeights;
		public TablesController(DocumentFormattingController documentFormattingController) {
			Guard.ArgumentNotNull(documentFormattingController, "documentFormattingController");
			this.documentFormattingController = documentFormattingController;
			states = new Stack<TablesControllerStateBase>();
			// Starting from a no-table state means IsInsideTable only has to check for more than
			// one state. The casts to TablesControllerTableState assume that every state above the
			// bottom one is a table state.
			states.Push(new TablesControllerNoTableState(this));
			tableBreaks = new TableBreakCollection();
			infinityHeights = new TableBreakCollection();
			SavedRowHeights = new List<int>();
		}
		protected virtual bool SimpleView { get { return false; } }
		public RowsController RowsController { get { return documentFormattingController.RowsController; } }
		public PageController PageController { get { return documentFormattingController.PageController; } }
		public List<int> RowHeights { get { return State.RowHeights; } }
		public List<int> SavedRowHeights { get; }
		public TablesControllerStateBase State { get { return states.Peek(); } }
		public bool IsInsideTable { get { return states.Count > 1; } }
		public DocumentFormattingController DocumentFormattingController { get { return documentFormattingController; } }
		public IDocumentFormattingContext Context { get { return DocumentFormattingController.Context; } }
		DocumentModel DocumentModel { get { return Context.DocumentModel; } }
		public TableBreakType GetTableBreak(TableViewInfo tableViewInfo, out int bottomBounds) {
			return tableBreaks.GetTableBreak(tableViewInfo, out bottomBounds);
		}
		public bool IsInfinityHeight(TableViewInfo tableViewInfo, out int bottomAnchorIndex) {
			return infinityHeights.GetTableBreak(tableViewInfo, out bottomAnchorIndex) == TableBreakType.NextPage;
		}
		public void AddTableBreak(TableViewInfo tableViewInfo, int bottomBounds) {
			tableBreaks.AddTableBreak(tableViewInfo, bottomBounds);
		}
		public void AddInfinityTableBreak(TableViewInfo tableViewInfo, int bottomAnchorIndex) {
			infinityHeights.AddTableBreak(tableViewInfo, bottomAnchorIndex);
		}
		public void RemoveTableBreaks(Table table) {
			tableBreaks.Remove(table);
			infinityHeights.Remove(table);
		}
		public void RemoveAllTableBreaks() {
			tableBreaks.Clear();
			infinityHeights.Clear();
		}
		public ParagraphIndex RestartTableDueRotatedText(TableViewInfo tableViewInfo) {
			return State.RestartTableDueRotatedText(tableViewInfo);
		}
		public void BeginParagraph(Paragraph paragraph) {
			TableCell cell = paragraph.GetCell();
			// The cell is taken from the paragraph, and the top state decides how to respond to
			// it.
			State.EnsureCurrentCell(cell);
		}
		public void StartNewTable(TableCell newCell) {
			// Number of table states already open, fixed before any recursive push.
			int activeLevelCount = states.Count - 1;
			// When the new table is nested deeper than the open states, its parent table is opened
			// first, recursively. A floating table skips this when the layout options allow
			// floating tables. Example: for a cell in a table with NestedLevel 2 and no open
			// table, level 0 starts, then level 1, then level 2.
			if (GetActualTableNestedLevel(newCell.Table) > activeLevelCount && (!newCell.DocumentModel.LayoutEngineOptions.FloatingTablesAllowed || !newCell.Table.IsFloating)) {
				StartNewTable(newCell.Table.ParentCell);
			}
			// Level 0 starts from the rows controller's first content in the parent cell. Deeper
			// levels start from the current table state.
			if (GetActualTableNestedLevel(newCell.Table) > 0)
				StartInnerTable(newCell);
			else
				StartTopLevelTable(newCell);
		}
		public bool ShouldSkipCurrentCellFormatting() {
			return State.ShouldSkipCurrentCellFormatting();
		}
		public void SetCurrentCellHasSkippedCells() {
			State.SetCurrentCellHasSkippedCells();
		}
		public bool CurrentCellIsHidden() {
			return State.CurrentCellIsHidden();
		}
		protected virtual int GetActualTableNestedLevel(Table table) { return table.NestedLevel; }
		public void StartTopLevelTable(TableCell newCell) {
			states.Push(new TablesControllerTableState(this, newCell, RowsController.FirstContentInParentCell, SimpleView));
		}
		public LineFormatResult EndParagraph(Row lastRow) {
			// A Stack enumerates from the top, so the innermost table is asked first. The first
			// state that asks for a rotated-text restart ends the loop; if none does, the
			// paragraph just finishes.
			foreach (TablesControllerStateBase state in states) {
				LineFormatResult result = state.EndParagraph(lastRow);
				if (result.Status == LineFormatStatus.RestartCurrentTableDueRotatedText)
					return result;
			}
			return LineFormatResult.FinishParagraph();
		}
		public virtual CanFitCurrentRowToColumnResult CanFitRowToColumn(int lastTextRowBottom, Column column) {
			return State.CanFitRowToColumn(lastTextRowBottom, column);
		}
		public void AfterMoveRowToNextColumn() {
			int stateCount = states.Count;
			// ToArray puts the top state first, so walking the array backwards notifies the
			// no-table state first and the innermost table last.
			TablesControllerStateBase[] stateArray = states.ToArray();
			for (int i = stateCount - 1; i >= 0; i--)
				stateArray[i].AfterMoveRowToNextColumn();
		}
		public virtual CanFitCurrentRowToColumnResult CanFitFloatingObjectInTableRow(int bottom, Column column) {
			return State.CanFitFloatingObjectInTableRow(bottom, column);
		}
		public void StartInnerTable(TableCell cell) {
			// Requires the top state to be a table state; the inner table starts from that state's
			// empty cell view info.
			states.Push(new TablesControllerTableState(this, cell, ((TablesControllerTableState)State).CurrentCellViewInfoEmpty, SimpleView));
		}
		public void UpdateCurrentCellBottom(int bottom) {
			int stateCount = states.Count;
			TablesControllerStateBase[] stateArray = states.ToArray();
			// Same bottom-to-innermost order as AfterMoveRowToNextColumn.
			for (int i = stateCount - 1; i >= 0; i--)
				stateArray[i].UpdateCurrentCellBottom(bottom);
		}
		public void UpdateCurrentCellHeight() {
			int stateCount = states.Count;
			TablesControllerStateBase[] stateArray = states.ToArray();
			for (int i = stateCount - 1; i >= 0; i--)
				stateArray[i].UpdateCurrentCellHeight(RowsController.CurrentRow);
		}
		public void ReturnToPrevState() {
			states.Pop();
			// Dropping back to the lone no-table state means the outermost table is done, so the
			// page controller ends table formatting.
			if (states.Count == 1)
				PageController.EndTableFormatting();
		}
		void RollbackCurrentTable() {
			// Outside tables there is nothing to roll back.
			if (states.Count == 1)
				return;
			TablesControllerTableState tableState = (TablesControllerTableState)State;
			// Removes every invalid row of the current table from index 0, then lets the state
			// revert.
			tableState.TableViewInfoManager.RemoveAllInvalidRows(0);
			tableState.RevertToPrevStateAfterRollback();
		}
		public void FinishCurrentTable() {
			State.FinishTable();
			// The no-table state also receives FinishTable but is never popped.
			if (states.Count > 1) ReturnToPrevState();
		}
		public void ForceFormattingComplete() {
			State.ForceFormattingComplete();
			if (states.Count > 1) ReturnToPrevState();
		}
		public void FinishCurrentTable(TableCell nextCell) {
			FinishCurrentTable();
			// After the pop, the parent table state or the no-table state is pointed at the
			// following cell.
			State.EnsureCurrentCell(nextCell);
		}
		public void ClearInvalidatedContent(FormatterPosition from, bool forceRestartTable) {
			// Each state that reports cleared content is popped and the next one is asked, so one
			// call can unwind several nesting levels.
			while (State.ClearInvalidatedContent(from, forceRestartTable)) {
				ReturnToPrevState();
			}
		}
		public void Reset() {
			RemoveAllTableBreaks();
			states.Clear();
			states.Push(new TablesControllerNoTableState(this));
		}
		public void OnCurrentRowFinished() {
			int stateCount = states.Count;
			TablesControllerStateBase[] stateArray = states.ToArray();
			for (int i = stateCount - 1; i >= 0; i--)
				stateArray[i].OnCurrentRowFinished();
		}
		public ParagraphIndex RollbackToStartOfTableRow(TableViewInfo tableViewInfo, int tableRowViewInfoIndex, int tableBreakVerticalPosition) {
			// Rolls back nested tables until the top state belongs to the table that holds the
			// target row.
			while (states.Count > 1 && states.Peek().CurrentTable != tableViewInfo.Table)
				RollbackCurrentTable();
			if (DocumentModel.CompatibilitySettings.CompatibilityMode >= CompatibilityMode.Word2013)
				tableRowViewInfoIndex = AvoidOrphanedHeaderRows(tableViewInfo, tableRowViewInfoIndex);
			// Computed once on the target table's state and passed to every level.
			bool rowIsFirstInPage = State.IsFirstTableRowViewInfoInPage(tableViewInfo, tableRowViewInfoIndex);
			// Innermost state first, each level either returns the paragraph to restart from or
			// hands its parent table and row index to the next level.
			foreach (TablesControllerStateBase item in states.ToArray()) {
				RollbackToStartOfRowTableResult result = item.RollbackToStartOfTableRow(tableViewInfo, tableRowViewInfoIndex, rowIsFirstInPage, tableBreakVerticalPosition);
				ParagraphIndex restartFrom = result.RestartFrom;
				if (restartFrom >= ParagraphIndex.Zero)
					return restartFrom;
				tableRowViewInfoIndex = result.ParentRowIndex;
				tableViewInfo = result.ParentTable;
			}
			// Reached only if no level returns a restart point; the assert fires in debug builds,
			// and the method otherwise restarts from paragraph zero.
			System.Diagnostics.Debug.Assert(false);
			return ParagraphIndex.Zero;
		}
		int AvoidOrphanedHeaderRows(TableViewInfo tableViewInfo, int rollbackRowViewInfoIndex) {
			// Returns 0, the view's first row, when the rolled-back table row is a header row or
			// the row right after the headers, unless the view's first row already starts a page.
			// Example: TopRowIndex 0, last header row 1 and rollback index 2 give table row 2,
			// which is not greater than 1 + 1, so the result is 0 when row 0 does not start the
			// page.
			if (rollbackRowViewInfoIndex == 0) return rollbackRowViewInfoIndex;
			int rollbackedTableRowIndex = rollbackRowViewInfoIndex + tableViewInfo.TopRowIndex;
			int lastHeaderRowIndex = tableViewInfo.Table.CalculateLastHeaderRowIndex();
			if (rollbackedTableRowIndex > lastHeaderRowIndex + 1)
				return rollbackRowViewInfoIndex;
			if (State.IsFirstTableRowViewInfoInPage(tableViewInfo, 0))
				return rollbackRowViewInfoIndex;
			return 0;
		}
		/// <summary>
		/// Factory for a table's view info manager, linked to the parent table's manager and to
		/// this controller.
		/// </summary>
		protected internal virtual TableViewInfoManager CreateTableViewInfoManager(TableViewInfoManager parentTableViewInfoManager) { return new TableViewInfoManager(parentTableViewInfoManager, this); }
		public TableCell GetCurrentCell() {
			if (states.Count == 0)
				return null;
			else
				return State.CurrentCell;
		}
		public Table GetCurrentTable() {
			if (states.Count == 0)
				return null;
			else
				return State.CurrentTable;
		}
		public TableGrid GetCurrentTableGrid() {
			// Null outside tables; otherwise the grid of the innermost open table.
			if (states.Count <= 1)
				return null;
			else
				return ((TablesControllerTableState)states.Peek()).TableViewInfoManager.TableGrid;
		}
		public void RestartFormattingFromTheStartOfRowAtCurrentPage() {
			// Innermost state first, each state restarts its current row on the current page.
			foreach (TablesControllerStateBase state in states.ToArray())
				state.RestartFormattingFromTheStartOfRowAtCurrentPage();
		}
		public void ClearCurrentCellContent(FormatterPosition position, ParagraphIndex paragraphIndex, bool forceRestartNestedTable) {
			State.ClearCurrentCellContent(position, paragraphIndex, forceRestartNestedTable);
		}
		public virtual FormatResult EnsureParagraphLastRowFittedToColumn(LineFormatter formatter, Column column, Row row) {
			return State.EnsureParagraphLastRowFittedToColumn(formatter, column, row);
		}
		public bool IsFirstTableRowViewInfoInPage() {
			// Always false outside tables.
			if (states.Count <= 1)
				return false;
			else
				return ((TablesControllerTableState)State).IsFirstTableRowViewInfoInPage();
		}
		public int GetCurrentCellMinBottom() {
			// Outside tables the minimum bottom is 0; otherwise it comes from the innermost
			// table's current cell.
			if (states.Count <= 1)
				return 0;
			else
				return ((TablesControllerTableState)State).CurrentCellMinBottom;
		}
	}
}
