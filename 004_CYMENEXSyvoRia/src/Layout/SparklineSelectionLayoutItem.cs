/*
 * Builds the selection outline for a sparkline group's cell range. A union of ranges is split into
 * one rectangular sub-item per inner range, and drawing and pane updates are forwarded to every
 * sub-item in the order they were added.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
	public class SparklineSelectionLayoutItem : ISelectionLayoutItem {
		readonly List<SparklineSelectionLayoutSubItem> subItems;
		public SparklineSelectionLayoutItem(SelectionLayout layout, CellRangeBase groupRange) {
			subItems = new List<SparklineSelectionLayoutSubItem>();
			PopulateSubItems(layout, groupRange);
		}
		void PopulateSubItems(SelectionLayout layout, CellRangeBase groupRange) {
			// Union ranges are split into their inner ranges. Any other range is cast straight to
			// CellRange, so it must be a single CellRange or the cast throws.
			if (groupRange.RangeType == CellRangeType.UnionRange) {
				CellUnion rangeList = (CellUnion)groupRange;
				foreach (CellRangeBase innerRange in rangeList.InnerCellRanges)
					subItems.Add(new SparklineSelectionLayoutSubItem(layout, (CellRange)innerRange));
			}
			else
				subItems.Add(new SparklineSelectionLayoutSubItem(layout, (CellRange)groupRange));
		}
		public List<SparklineSelectionLayoutSubItem> SubItems { get { return subItems; } }
		public void Draw(ISelectionPainter selectionPainter) {
			foreach (SparklineSelectionLayoutSubItem item in subItems)
				item.Draw(selectionPainter);
		}
		public void Update(IDocumentLayoutPane pane) {
			foreach (SparklineSelectionLayoutSubItem item in subItems)
				item.Update(pane);
		}
	}
	public class SparklineSelectionLayoutSubItem : RangeSelectionLayoutItem {
		public SparklineSelectionLayoutSubItem(SelectionLayout layout, CellRange range)
			: base(layout, range.TopLeft, range.BottomRight) {
		}
		public override void Draw(ISelectionPainter selectionPainter) {
			// Draws by passing the sub-item itself to the painter's Draw method.
			selectionPainter.Draw(this);
		}
	}
}
