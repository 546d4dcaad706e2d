/*
 * Applies widow control. When a paragraph's row sits alone in a column and continues from earlier
 * rows, it finds the previous column and returns a rollback position there, or null when nothing
 * should move. Helpers locate the preceding column across areas and pages and the page that holds
 * it.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class WidowController : FlowControlBaseController {
		public WidowController(ParagraphFormatter paragraphFormatter) : base(paragraphFormatter) {
		}
		/// <summary>
		/// Returns null when widow control is off in the engine options, when inside a table with
		/// UseWord2010Behavior set, or when the paragraph's own setting is off.
		/// </summary>
		protected override FlowControlRollbackPosition ShouldApplyCore(FlowControlCheckPosition position) {
			if (!DocumentModel.LayoutEngineOptions.WidowControlAllowed)
				return null;
			if (position.IsInsideTable && UseWord2010Behavior)
				return null;
			if (!position.Paragraph.WidowOrphanControl)
				return null;
			Column column = position.Column;
			int firstRowIndex = 0;
			int lastRowIndex = column.Rows.Count - 1;
			if (position.IsInsideTable) {
				firstRowIndex = position.CellViewInfo.GetFirstRowIndex(column);
				lastRowIndex = position.CellViewInfo.GetLastRowIndex(column);
			}
			// Continues only when the column, or the cell within it, holds exactly one row and
			// that row is not the paragraph's first.
			if (lastRowIndex != firstRowIndex)
				return null;
			if (column.Rows[firstRowIndex].IsFirstParagraphRow)
				return null;
			Column prevColumn = FindPreviousColumn(position.Page, column);
			if (prevColumn == null)
				return null;
			int rowIndexToRollback = prevColumn.Rows.Count - 1;
			Row lastRow = prevColumn.Rows[rowIndexToRollback];
			// A forced break, or a previous column ending with another paragraph, leaves the rows
			// where they are.
			if (lastRow.ContainsColumnBreak || lastRow.ContainsPageBreak)
				return null;
			if (lastRow.Paragraph != position.Paragraph)
				return null;
			// If the paragraph has 2 rows in the previous column, the rollback index moves one row
			// earlier. With 10 rows and the paragraph starting at row 8, the count is 9 - 8 + 1 =
			// 2 and the index becomes 8.
			int parargaphRowsCount = rowIndexToRollback - LineFormatter.FindParagraphFirstRow(prevColumn, position.Paragraph) + 1;
			if (parargaphRowsCount == 2)
				rowIndexToRollback--;
			Page pageToRollback = FindPageByColumn(prevColumn);
			return CreateRollbackPosition(position.Page, pageToRollback, prevColumn, rowIndexToRollback);
		}
		protected override bool ShouldMoveToNextPage(Page initialPage, Page pageToRollback) {
			return initialPage != pageToRollback;
		}
		protected override bool ShouldAbortColumnBalancing(Page initialPage, Page pageToRollback, Column columnToRollback) {
			if (UseWord2010Behavior && !Strategy.CanRollbackToStartOfColumn(pageToRollback, columnToRollback))
				return false;
			return base.ShouldAbortColumnBalancing(initialPage, pageToRollback, columnToRollback);
		}
		private Page FindPageByColumn(Column column) {
			for (int i = Pages.Count - 1; i >= 0; i--) {
				Page page = Pages[i];
				for (int j = page.Areas.Count - 1; j >= 0; j--) {
					if (page.Areas[j].Columns.Contains(column.TopLevelColumn))
						return page;
				}
			}
			return null;
		}
		protected override IFlowControlStrategy CreateStrategy() {
			return ParagraphFormatter.CreateWidowControlStrategy();
		}
		/// <summary>
		/// Falls back to the last column of the previous area, then to the last column of the
		/// previous page. Returns null for the first column of the first page or a column found in
		/// no area.
		/// </summary>
		private Column FindPreviousColumn(Page page, Column column) {
			int areaIndex = FindPageAreaIndexByColumn(page.Areas, column.TopLevelColumn);
			if (areaIndex < 0)
				return null;
			PageArea area = page.Areas[areaIndex];
			int indexOfPrevColumn = area.Columns.FindIndex(item => item == column.TopLevelColumn);
			Column prevColumn = (indexOfPrevColumn > 0) ? area.Columns[indexOfPrevColumn - 1] : null;
			if (prevColumn != null)
				return prevColumn;
			if (areaIndex > 0) {
				PageArea prevArea = page.Areas[areaIndex - 1];
				return prevArea.Columns.Last;
			}
			else
				if (page.PageIndex > 0) {
					Page prevPage = Pages[page.PageIndex - 1];
					return prevPage.GetLastColumn();
				}
				else
					return null;
		}
		int FindPageAreaIndexByColumn(PageAreaCollection areas, Column column) {
			for (int i = areas.Count - 1; i >= 0; i--) {
				if (areas[i].Columns.Contains(column))
					return i;
			}
			return -1;
		}
	}
}
