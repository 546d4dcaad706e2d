/*
 * Mirrors paragraph alignment for right-to-left rows. Each Rtl calculator reuses a left-to-right
 * base calculator with RTLDirection swapped in, and the justified variants use the RTL left
 * calculator as their near calculator. The helper flips a finished row's boxes across the row
 * bounds.
 */
using System.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using Utils = CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Layout.Engine {
	public static class RtlAlignmentCalculatorHelper {
		/// <summary>
		/// Only the order in the collection changes; box bounds stay as they were.
		/// </summary>
		public static void ReverseRowBoxIndexes(Row row) {
			row.Boxes.Reverse();
		}
		/// <summary>
		/// Reverses the order, then mirrors each box inside the row. With the row at X 100 and
		/// width 500 (right edge 600), a box at X 120 with width 50 lies 20 from the left edge and
		/// moves to 600 - 20 - 50 = 530.
		/// </summary>
		public static void ReverseRowBoxes(Row row) {
			ReverseRowBoxIndexes(row);
			IBoxCollectionVisualOrder boxCollection = row.Boxes;
			int count = boxCollection.Count;
			Rectangle rowBounds = row.Bounds;
			for (int i = 0; i < count; i++) {
				Rectangle rc = boxCollection[i].Bounds;
				int l = rc.X - rowBounds.X;
				int newx = rowBounds.Right - l - rc.Width;
				boxCollection[i].Bounds = new Rectangle(newx, rc.Y, rc.Width, rc.Height);
			}
			// The numbering list box is mirrored the same way but is not part of the reordered
			// collection.
			if (row.NumberingListBox != null) {
				Rectangle rc = row.NumberingListBox.Bounds;
				int l = rc.X - rowBounds.X;
				row.NumberingListBox.Bounds = new Rectangle(rowBounds.Right - l - rc.Width, rc.Y, rc.Width, rc.Height);
			}
		}
	}
	internal class RtlLeftAlignmentCalculator : LeftAlignmentCalculator {
		protected override IDirection Direction { get { return RTLDirection.Instance; } }
	}
	public class RtlRightAlignmentCalculator : RightAlignmentCalculator {
		protected override IDirection Direction { get { return RTLDirection.Instance; } }
	}
	public class RtlCenterAlignmentCalculator : CenterAlignmentCalculator {
		protected override IDirection Direction { get { return RTLDirection.Instance; } }
	}
	public class RtlJustifyAlignmentCalculator : JustifyAlignmentCalculator {
		protected override ParagraphAlignmentCalculatorBase NearAlignmentCalculator { get { return ParagraphAlignmentCalculatorBase.RtlLeftAlignmentCalculator; } }
		protected override IDirection Direction { get { return RTLDirection.Instance; } }
	}
	public class RtlDistributeAlignmentCalculator : DistributeAlignmentCalculator {
		protected override ParagraphAlignmentCalculatorBase NearAlignmentCalculator { get { return ParagraphAlignmentCalculatorBase.RtlLeftAlignmentCalculator; } }
		protected override IDirection Direction { get { return RTLDirection.Instance; } }
		protected override void JustifyRowCore(PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int minFrom, int from, int to, bool containsLayoutDependentBox, int totalSpaceWidth, int totalWidth, int spacesCount) {
			// True when GetSpaceBoxMinWidth gives a non-negative width for the box at to; boxes
			// with such widths are the ones widened below.
			bool lastBoxIsNearToSpace = GetSpaceBoxMinWidth(boxes[to]) >= 0;
			// With at most one space, at most two boxes and such a box last, the row is centered
			// instead of distributed.
			if (spacesCount <= 1 && lastBoxIsNearToSpace && boxes.Count <= 2) {
				ParagraphAlignmentCalculatorBase.CenterAlignmentCalculator.AlignRowCore(pieceTable, rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox);
				return;
			}
			int x = AlignStart(boxes, Direction.Offset(rowBounds.Start(Direction), textOffset), minFrom, from);
			// Free space is the distance from the end of the box at from, placed at x, to the
			// row's end, minus totalWidth.
			int free = Direction.Distance(rowBounds.End(Direction), x + boxes[from].Bounds.Width) - totalWidth;
			int first = Direction.GetFirstBoxIndex(boxes);
			int last = Direction.GetLastBoxIndex(boxes);
			// If from lies after the first box, x steps back by that box's width so the walk
			// starts at from; otherwise the walk starts at the box after the first.
			if (Direction.CheckAfter(from, first))
				x = Direction.Offset(x, -boxes[from].Bounds.Width);
			else
				from = Direction.NextBoxIndex(first);
			JustifyAlignmentFreeSpaceLeveler freeSpaceLeveler = CreateFreeSpaceLeveler(free, totalSpaceWidth, Direction.Distance(last, from));
			foreach (Box box in Direction.Iterate(boxes, from, last)) {
				Rectangle newBounds = box.Bounds;
				int minWidth = GetSpaceBoxMinWidth(box);
				// Boxes with a minimum width get that width plus a leveled share of the free
				// space, except the last box when it is such a box. Other boxes keep their width
				// and are only moved to x.
				if (minWidth >= 0 && (!lastBoxIsNearToSpace || box != boxes[last])) {
					int correction = freeSpaceLeveler.Level(minWidth);
					newBounds = newBounds.SetStart(x, Direction);
					newBounds = newBounds.SetWidth(minWidth + correction, Direction);
					x = Direction.Offset(x, correction + minWidth);
				}
				else {
					newBounds = newBounds.SetStart(x, Direction);
					x = Direction.Offset(x, newBounds.Width);
				}
				box.Bounds = newBounds;
			}
		}
	}
	public class RtlThaiDistributeAlignmentCalculator : ThaiDistributeAlignmentCalculator {
		protected override ParagraphAlignmentCalculatorBase NearAlignmentCalculator { get { return ParagraphAlignmentCalculatorBase.RtlLeftAlignmentCalculator; } }
		protected override IDirection Direction { get { return RTLDirection.Instance; } }
	}
	public class RtlJustifyKashidaAlignmentCalculator : JustifyKashidaAlignmentCalculator {
		protected override ParagraphAlignmentCalculatorBase NearAlignmentCalculator { get { return ParagraphAlignmentCalculatorBase.RtlLeftAlignmentCalculator; } }
		protected override IDirection Direction { get { return RTLDirection.Instance; } }
	}
}
