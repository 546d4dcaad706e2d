/*
 * Declares a painting wrapper that snaps widths, heights and points, fills rectangles and supplies
 * three character line painters. In the engine namespace, it also declares a column controller
 * that creates rows, moves between columns and answers fit and page questions during layout.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region IPainterWrapper
	public interface IPainterWrapper {
		/// <summary>
		/// This method returns nothing, so snapped values can reach callers only by being written
		/// into the passed array, which is a reference.
		/// </summary>
		void SnapWidths(float[] widths);
		void SnapHeights(float[] heights);
		void FillRectangle(Color color, RectangleF bounds);
		/// <summary>
		/// PointF is a struct, so the snapped point comes back as a new value.
		/// </summary>
		PointF GetSnappedPoint(PointF point);
		ICharacterLinePainter HorizontalLinePainter { get; }
		ICharacterLinePainter VerticalLinePainter { get; }
		ICharacterLinePainter UnderlinePainter { get; }
	}
	#endregion
}
namespace CYMENEX.IxriVik.Layout.Engine {
	public interface IColumnController {
		void ResetToFirstColumn();
		PageLastPosition PageLastPosition { get; }
		Column GetNextColumn(Column column, bool keepFloatingObjects);
		Column RecreateColumnOnCurrentPage();
		ColumnFormattingResult CompleteCurrentColumnFormatting(Column column);
		BoxMeasurer Measurer { get; }
		Row CreateRow();
		void AddInnerTable(TableLayout.TableViewInfo tableViewInfo);
		PageAreaController PageAreaController { get; }
		bool ShouldZeroSpacingBeforeWhenMoveRowToNextColumn { get; }
		Column GetPreviousColumn(Column column);
		int TopLevelColumnsCount { get; }
		Rectangle GetCurrentPageBounds(Page currentPage, Column currentColumn);
		Rectangle GetCurrentPageClientBounds(Page currentPage, Column currentColumn);
		bool IsCurrentAreaInBalanceMode();
		bool ShouldMoveToNextPageAfterCompleteColumn();
		CanFitCurrentRowToColumnResult CanFitRowToColumn(int lastTextRowBottom, Column column);
		bool IsCurrentPageEmpty();
		bool ShouldMoveToNextTopLevelColumn();
	}
}
