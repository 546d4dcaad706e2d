/*
 * Computes page breaks for the page break preview. The column-expansion overrides record the
 * furthest column grid position passed to them. WorksheetLayoutCalculator.Calculate runs
 * CalculatePageBreaks after the panes are laid out, and it runs a PageBreaksCalculator over the
 * panes' range with that column as the last one, then stores the result on the layout.
 */
namespace CYMENEX.SyvoRia.TileLayout.View
{
	public class PageBreakPreviewWorksheetLayoutCalculator : WorksheetLayoutCalculator
	{
		LayoutCoordinate lastColumn;
		public PageBreakPreviewWorksheetLayoutCalculator(PageBreakPreviewWorksheetLayout layout) : base(layout)
		{
			lastColumn = LayoutCoordinate.Empty;
		}
		protected override void CalculatePageBreaks()
		{
			PageBreakPreviewWorksheetLayout viewLayout = (PageBreakPreviewWorksheetLayout)Layout;
			Model.CellRange calcucalationRange = viewLayout.Panes.Range;
			PageBreaksCalculator pageBreaksCalculator = new PageBreaksCalculator(Sheet, calcucalationRange);
			// Empty means no column was recorded, so LastColumnIndex is left unset.
			if (!lastColumn.IsEmpty)
				pageBreaksCalculator.LastColumnIndex = Layout.GridColumns[lastColumn].ModelIndex;
			viewLayout.PageBreaks = pageBreaksCalculator.Calculate();
		}
		protected override void ExpandColumnGridInterval(LayoutCoordinate last)
		{
			if (lastColumn < last)
				lastColumn = last;
		}
		protected override LayoutCoordinate ExpandColumnGridIntervalToExistingCells(LayoutCoordinate rowPosition, LayoutCoordinate lastColumnPosition)
		{
			// Only a position past the recorded one is checked against existing cells and
			// recorded. Any other position comes back unchanged.
			if (lastColumn < lastColumnPosition)
			{
				lastColumnPosition = CheckLastExistingCell(rowPosition, lastColumnPosition);
				ExpandColumnGridInterval(lastColumnPosition);
			}
			return lastColumnPosition;
		}
	}
}
