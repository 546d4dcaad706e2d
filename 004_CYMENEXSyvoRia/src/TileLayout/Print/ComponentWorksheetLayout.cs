/*
 * Describes a printed worksheet as pages cut from the layout grid. A Page stores one row interval
 * and one column interval together with its location. Panes splits a page into one pane per pair
 * of sub-intervals, giving each pane its rectangle inside the page, its cell range, its grid
 * positions and its place among neighbouring panes. WorksheetLayout holds the page list, page info
 * and header/footer layout, and hands out the drawing boxes that overlap a pane.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.TileLayout.Print {
	public class WorksheetLayout : TileLayout, ISheetLayout {
		PageInfo pageInfo;
		Pages pages;
		HeaderFooterLayout headerFooter;
		public WorksheetLayout(Worksheet worksheet)
			: base(worksheet) {
			this.pages = new Pages();
		}
		public PageInfo PageInfo { 
			get { return pageInfo; }
			set { pageInfo = value; }
		}
		public Pages Pages { 
			get { return pages; }
			set { pages = value; }
		}
		public HeaderFooterLayout HeaderFooter {
			get { return headerFooter; }
			set { headerFooter = value; }
		}
		InternalSheetBase ISheetLayout.Sheet { get { return Worksheet; } }
		IEnumerable<Page> ISheetLayout.Pages { get { return pages; } }
		public float CalculateBorderPadding() {
			// Half the thickness of a thin border line.
			return (float)(LineThicknessTable[XlBorderLineStyle.Thin] / 2.0);
		}
		public IEnumerable<IDrawingBox> GetDrawingBoxes(Pane pane) {
			foreach (IDrawingBox box in VisibleBoxes.GetDrawingBoxes(this, pane)) {
				Rectangle bounds = box.Bounds;
				// Boxes with zero or negative width or height are dropped. The edge tests are
				// inclusive, so a box that only touches the pane's edge is still returned.
				if (bounds.Width > 0 && bounds.Height > 0 &&
					bounds.Left <= pane.Bounds.Right && bounds.Right >= pane.Bounds.Left &&
					bounds.Top <= pane.Bounds.Bottom && box.Bounds.Bottom >= pane.Bounds.Top)
					yield return box;
			}
		}
	}
	#region PageGridIntervals
	public class PageGridIntervals {
		public PageGridIntervals(List<IGridInterval> rows, List<IGridInterval> columns) {
			RowIntervals = rows;
			ColumnIntervals = columns;
		}
		public List<IGridInterval> RowIntervals { get; }
		public List<IGridInterval> ColumnIntervals { get; }
	}
	#endregion
	#region Page
	public class Page {
		readonly IGridInterval rows;
		readonly IGridInterval columns;
		readonly Point location;
		public Page(IGridInterval rows, IGridInterval columns, Point location) {
			this.rows = rows;
			this.columns = columns;
			this.location = location;
		}
		public int Height { get { return rows.Extent; } }
		public int Width { get { return columns.Extent; } }
		public Size Size { get { return new Size(Width, Height); } }
		public Point Location { get { return location; } }
		public Rectangle Bounds { get { return new Rectangle(Location, Size); } }
		public IEnumerable<Pane> Panes(WorksheetLayout layout) {
			GridItems gridRows = layout.GridRows;
			GridItems gridColumns = layout.GridColumns;
			int top = 0;
			// foreach casts each element to GridInterval, so every sub-interval must be of that
			// type.
			foreach (GridInterval rowInterval in rows) {
				int left = 0;
				foreach (GridInterval columnInterval in columns) {
					// Rectangles start at the page origin and advance by the extents of earlier
					// intervals. The grid indexes of the first and last items are mapped to model
					// indexes, so the cell range names worksheet columns and rows.
					yield return new Pane(
						new Rectangle(left, top, columnInterval.Extent, rowInterval.Extent),
						new CellRange(layout.Worksheet,
							gridColumns[columnInterval.First].ModelIndex,
							gridRows[rowInterval.First].ModelIndex,
							gridColumns[columnInterval.Last].ModelIndex,
							gridRows[rowInterval.Last].ModelIndex),
						new LayoutPosition(rowInterval.First, columnInterval.First),
						new LayoutPosition(rowInterval.Last, columnInterval.Last),
						GetPosition(left > 0, columns.Count, top > 0, rows.Count));
					left += columnInterval.Extent;
				}
				top += rowInterval.Extent;
			}
		}
		PanePosition GetPosition(bool isRight,
				int columnIntervalCount, bool isBottom, int rowIntervalCount) {
			// A single interval gives the Only flag; otherwise the first interval is Left or Top
			// and later ones are Right or Bottom. Example: two column intervals and one row
			// interval give Left|OnlyRow and then Right|OnlyRow.
			PanePosition result = columnIntervalCount == 1 ? PanePosition.OnlyColumn : (isRight ? PanePosition.Right : PanePosition.Left);
			result |= rowIntervalCount == 1 ? PanePosition.OnlyRow : (isBottom ? PanePosition.Bottom : PanePosition.Top);
			return result;
		}
	}
	#endregion
	#region Pages
	/// <summary>
	/// Pages are enumerated in the order they were added.
	/// </summary>
	public class Pages : IEnumerable<Page> {
		readonly List<Page> pages;
		public Pages() {
			pages = new List<Page>();
		}
		public int Count { get { return pages.Count; } }
		public void Add(Page page) {
			pages.Add(page);
		}
		public IEnumerator<Page> GetEnumerator() {
			return pages.GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
	#endregion
}
