/*
 * Holds a page ordinal together with a count of skipped pages as a comparable value, and a base
 * page controller that measures how far content reaches down a page. GetPageBottom starts at 0 and
 * keeps the largest Bottom coordinate among several sources. These are the columns of the page's
 * last area, three layers of floating objects, paragraph frames and floating tables. Helper
 * methods handle null lists and empty columns by returning 0.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region CalculatePageOrdinalResult
	public struct CalculatePageOrdinalResult : IEquatable<CalculatePageOrdinalResult> {
		readonly int pageOrdinal;
		readonly int skippedPageCount;
		public CalculatePageOrdinalResult(int pageOrdinal, int skippedPageCount) {
			this.pageOrdinal = pageOrdinal;
			this.skippedPageCount = skippedPageCount;
		}
		public int PageOrdinal { get { return pageOrdinal; } }
		public int SkippedPageCount { get { return skippedPageCount; } }
		#region Equals
		public override bool Equals(object obj) {
			// Null and values of any other type give false.
			if (!(obj is CalculatePageOrdinalResult))
				return false;
			return Equals((CalculatePageOrdinalResult)obj);
		}
		public bool Equals(CalculatePageOrdinalResult other) {
			return other.PageOrdinal == PageOrdinal && other.SkippedPageCount == SkippedPageCount;
		}
		#endregion
		/// <summary>
		/// The skipped count is shifted 16 bits so that swapped field values usually hash
		/// differently: (1, 2) gives 1 ^ 131072 = 131073, and (2, 1) gives 65538.
		/// </summary>
		public override int GetHashCode() {
			return PageOrdinal ^ (SkippedPageCount << 16);
		}
		public override string ToString() {
			return string.Format("PageOrdinal={0}, SkippedPageCount={1}", PageOrdinal, SkippedPageCount);
		}
	}
	#endregion
	public abstract class NonPrintViewPageControllerBase : PageController {
		protected NonPrintViewPageControllerBase(IDocumentFormattingContext context)
			: base(context) {
		}
		protected int GetPageBottom(Page page) {
			// Only the columns of the last area on the page are measured.
			PageArea area = page.Areas.Last;
			int pageBottom = 0;
			ColumnCollection columns = area.Columns;
			for (int i = 0; i < columns.Count; i++)
				pageBottom = Math.Max(pageBottom, GetColumnBottom(columns[i]));
			pageBottom = Math.Max(pageBottom, GetFloatingObjectsBottom(page.InnerBackgroundFloatingObjects));
			pageBottom = Math.Max(pageBottom, GetFloatingObjectsBottom(page.InnerFloatingObjects));
			pageBottom = Math.Max(pageBottom, GetFloatingObjectsBottom(page.InnerForegroundFloatingObjects));
			// Paragraph frames are optional, and their ExtendedBounds are measured rather than
			// their Bounds.
			if(page.InnerParagraphFrames != null) {
				System.Collections.Generic.List<ParagraphFrameBox> paragraphFrameBoxes = page.InnerParagraphFrames;
				for (int i = 0; i < paragraphFrameBoxes.Count; i++)
					pageBottom = Math.Max(pageBottom, paragraphFrameBoxes[i].ExtendedBounds.Bottom);
			}
			foreach (FloatingTableBox floatingTableBox in page.FloatingTables)
				pageBottom = Math.Max(pageBottom, floatingTableBox.Bounds.Bottom);
			return pageBottom;
		}
		/// <summary>
		/// A null list contributes 0.
		/// </summary>
		int GetFloatingObjectsBottom(List<DrawingObjectBox> floatingObjects) {
			int result = 0;
			if (floatingObjects != null) {
				for (int i = 0; i < floatingObjects.Count; i++)
					result = Math.Max(result, floatingObjects[i].Bounds.Bottom);
			}
			return result;
		}
		/// <summary>
		/// An empty column contributes 0.
		/// </summary>
		int GetColumnBottom(Column column) {
			int result = 0;
			if (column.Rows.Count > 0) {
				Row lastRow = column.Rows.Last;
				TableCellRow tableCellRow = lastRow as TableCellRow;
				if (tableCellRow != null) {
					TableLayout.TableViewInfo tableInfo = tableCellRow.CellViewInfo.TableViewInfo;
					// The code climbs from a nested table to the outermost one, so the bottom of
					// the whole top-level table is used instead of the bottom of the inner cell
					// row.
					while (tableInfo.ParentTableCellViewInfo != null)
						tableInfo = tableInfo.ParentTableCellViewInfo.TableViewInfo;
					result = tableInfo.GetTableBottom();
				}
				else
					result = lastRow.Bounds.Bottom;
			}
			return result;
		}
	}
}
