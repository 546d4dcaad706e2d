/*
 * Acts as the tables controller's behaviour while no table is being formatted. Most members report
 * no current table, cell or row heights, answer false or do nothing, and row fitting is passed to
 * the column controller. A non-null cell begins table formatting on the page controller and then
 * starts a new table. It also rolls formatting back to a table row by resetting layout from the
 * table's start and adding a table break.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Layout {
	#region TablesControllerNoTableState
	public class TablesControllerNoTableState : TablesControllerStateBase {
		public TablesControllerNoTableState(TablesController tablesController) : base(tablesController) { }
		/// <summary>
		/// A null cell leaves the state untouched.
		/// </summary>
		public override void EnsureCurrentCell(Model.TableCell cell) {
			if (cell != null) {
				// Page-level table formatting is begun before the new table is started for the
				// cell.
				TablesController.RowsController.ColumnController.PageAreaController.PageController.BeginTableFormatting();
				TablesController.StartNewTable(cell);
			}
		}
		public override Model.Table CurrentTable { get { return null; } }
		public override Model.TableCell CurrentCell { get { return null; } }
		public override List<int> RowHeights { get { return null; } }
		public override Engine.LineFormatResult EndParagraph(Layout.Row lastRow) {
			return Engine.LineFormatResult.FinishParagraph();
		}
		public override void AfterMoveRowToNextColumn() {
		}
		public override void UpdateCurrentCellHeight(Layout.Row row) {
		}
		public override void UpdateCurrentCellBottom(int bottom) {
		}
		public override bool ShouldSkipCurrentCellFormatting() {
			return false;
		}
		public override void SetCurrentCellHasSkippedCells() {
		}
		public override bool CurrentCellIsHidden() {
			return false;
		}
		public override Engine.CanFitCurrentRowToColumnResult CanFitRowToColumn(int lastTextRowBottom, Column column) {
			return RowsController.ColumnController.CanFitRowToColumn(lastTextRowBottom, column);
		}
		public override void OnCurrentRowFinished() {
		}
		public override RollbackToStartOfRowTableResult RollbackToStartOfTableRow(TableLayout.TableViewInfo tableViewInfo, int tableRowViewInfoIndex, bool firstTableRowViewInfoInPage, int tableBreakVerticalPosition) {
			Model.PieceTable pieceTable = TablesController.RowsController.PieceTable;
			Model.DocumentModelPosition pos = Model.DocumentModelPosition.FromParagraphStart(pieceTable, tableViewInfo.Table.StartParagraphIndex);
			// Layout is reset from the position derived from the table's first paragraph, and that
			// reset position's paragraph index is returned so formatting restarts there.
			Model.DocumentModelPosition resetPos = Internal.DocumentChangesHandler.CalculateResetFromPosition(TablesController.DocumentFormattingController, pieceTable, pos, Model.DocumentLayoutResetType.PrimaryLayoutFormPosition, false);
			TablesController.DocumentFormattingController.ResetFrom(resetPos, false);
			TableLayout.TableRowViewInfoBase rowViewInfo = tableViewInfo.Rows[tableRowViewInfoIndex];
			// When the row is first on its page and no break position was given, an unbounded
			// break is placed at the row's top anchor index.
			if (firstTableRowViewInfoInPage && tableBreakVerticalPosition < 0) {
				int topAnchorIndex = rowViewInfo.TopAnchorIndex;
				TablesController.AddInfinityTableBreak(tableViewInfo, topAnchorIndex);
			}
			else {
				// A negative position falls back to the row's top anchor: with -1 and a top anchor
				// at 500, the break goes at 500.
				int tableBreakVertPos = tableBreakVerticalPosition < 0 ? rowViewInfo.TopAnchor.VerticalPosition : tableBreakVerticalPosition;
				TablesController.AddTableBreak(tableViewInfo, tableBreakVertPos);
			}
			return new RollbackToStartOfRowTableResult(resetPos.ParagraphIndex);
		}
		public override Engine.CanFitCurrentRowToColumnResult CanFitFloatingObjectInTableRow(int bottom, Column column) {
			return Engine.CanFitCurrentRowToColumnResult.RowFitted;
		}
		public override bool ClearInvalidatedContent(Engine.FormatterPosition from, bool forceRestartTable) {
			return false;
		}
		public override bool IsFirstTableRowViewInfoInPage(TableLayout.TableViewInfo tableViewInfo, int tableRowViewInfoIndex) {
			// Whether the row is first on the page depends only on the table being the first
			// content in its parent cell, not on the row index.
			return tableViewInfo.FirstContentInParentCell;
		}
		public override void RestartFormattingFromTheStartOfRowAtCurrentPage() {
		}
		public override Model.ParagraphIndex RestartTableDueRotatedText(TableLayout.TableViewInfo tableViewInfo) {
			return Model.ParagraphIndex.DontCare;
		}
		public override void ClearCurrentCellContent(Layout.Engine.FormatterPosition position, Model.ParagraphIndex paragraphIndex, bool forceRestartNestedTable) {
		}
		public override Engine.FormatResult EnsureParagraphLastRowFittedToColumn(Engine.LineFormatter formatter, Column column, Row row) {
			// Only rows that must wrap around a floating object are checked further.
			if (!RowsController.HorizontalPositionController.ShouldWrapTextAroundFloatingObject(row.Bounds))
				return Engine.FormatResult.Success;
			// In Word 2013 compatibility mode or later, the row is accepted without a fit check.
			if (RowsController.DocumentModel.CompatibilitySettings.CompatibilityMode >= Model.DocumentCompatibilityMode.Word2013)
				return Engine.FormatResult.Success;
			// A row holding just a section, page or column break is accepted as is.
			if (row.Boxes.Count == 1 &&
				(row.BoxesLogicalOrder[0].RowBoxType == RowBoxType.SectionBreak ||
				 row.BoxesLogicalOrder[0].RowBoxType == RowBoxType.PageBreak ||
				 row.BoxesLogicalOrder[0].RowBoxType == RowBoxType.ColumnBreak))
				return Engine.FormatResult.Success;
			// A row that does not fit makes the formatter roll back to the start of that row with
			// the fit result.
			Engine.CanFitCurrentRowToColumnResult result = CanFitRowToColumn(row.Bounds.Bottom, column);
			if (result != Engine.CanFitCurrentRowToColumnResult.RowFitted)
				return formatter.RollbackToStartOfRow(result);
			else
				return Engine.FormatResult.Success;
		}
		public override void FinishTable() {
		}
		public override void ForceFormattingComplete() {
		}
	}
	#endregion
}
