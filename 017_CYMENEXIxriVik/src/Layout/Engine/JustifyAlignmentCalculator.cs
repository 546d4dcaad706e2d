/*
 * Justified, Thai-distributed and distributed alignment of one row of layout boxes. AlignRowCore
 * decides whether a row counts as a last row and routes it to AlignLastRowCore or JustifyRow. A
 * last row is one ending in a paragraph mark, a soft line break under the compatibility flag, or a
 * mark just before its end. JustifyRow sums box widths over the span that may stretch and falls
 * back to the near calculator when no space width exists. Otherwise JustifyRowCore positions boxes
 * left to right and asks a free-space leveler how much extra width each gap gets. Subclasses
 * change which boxes count as gaps, the leveler and the last-row handling.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
using System;
using System.Drawing;
using System.Linq;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region ThaiDistributeAlignmentCalculator
	/// <summary>
	/// Treats stretchable boxes rather than space boxes as gaps, and keeps a stretchable box at the
	/// end of the row at its own width instead of widening it.
	/// </summary>
	public class ThaiDistributeAlignmentCalculator : JustifyAlignmentCalculator {
		#region Check methods
		/// <summary>
		/// Returns -1 for boxes that are not stretchable; callers treat any value of zero or more
		/// as a gap to widen.
		/// </summary>
		protected override int GetSpaceBoxMinWidth(Box box) {
			IStretchableBox stretchableBox = box as IStretchableBox;
			return stretchableBox != null ? stretchableBox.MinWidth : -1;
		}
		#endregion
		#region Align methods
		protected override void JustifyRowCore(CYMENEX.IxriVik.Model.PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int minFrom, int from, int to, bool containsLayoutDependentBox, int totalSpaceWidth, int totalWidth, int spacesCount) {
			int spaceMinWidth = GetSpaceBoxMinWidth(boxes[to]);
			bool lastSpaceIsStretchableBox = spaceMinWidth >= 0;
			// With at most one gap, and that gap being the trailing stretchable box, nothing is
			// left to spread, so the row is left-aligned instead.
			if(spacesCount <= 1 & lastSpaceIsStretchableBox) {
				ParagraphAlignmentCalculatorBase.LeftAlignmentCalculator.AlignRowCore(pieceTable, rowBounds, textOffset, boxes, 
					from, to, containsLayoutDependentBox);
				return;
			}
			int position = AlignStart(boxes, Direction.Offset(rowBounds.Start(Direction), textOffset), minFrom, Direction.PreviousBoxIndex(from));
			int freeSpace = Direction.Distance(rowBounds.End(Direction), position) - totalWidth;
			// The trailing stretchable box is taken out of both the gap width total and the gap
			// count, so free space goes only to inner gaps; e.g. three gaps of minimum width 4
			// with the last one trailing give totals 8 and 2.
			JustifyAlignmentFreeSpaceLeveler leveler = CreateFreeSpaceLeveler(freeSpace, totalSpaceWidth - (lastSpaceIsStretchableBox ? spaceMinWidth : 0), spacesCount - (lastSpaceIsStretchableBox ? 1 : 0));
			foreach(Box box in Direction.Iterate(boxes, from, to)) {
				Rectangle boxBounds = box.Bounds;
				int currentMinWidth = GetSpaceBoxMinWidth(box);
				// The trailing stretchable box fails this test and falls to the else branch,
				// keeping its current width.
				if(currentMinWidth >= 0 && (!lastSpaceIsStretchableBox || box != boxes[to])) {
					int level = leveler.Level(currentMinWidth);
					boxBounds = boxBounds.SetWidth(currentMinWidth + level, Direction);
					boxBounds = boxBounds.SetStart(position, Direction);
					position = Direction.Offset(position, level + currentMinWidth);
				}
				else {
					boxBounds = boxBounds.SetStart(position, Direction);
					position = Direction.Offset(position, boxBounds.Width);
				}
				box.Bounds = boxBounds;
			}
		}
		#endregion
	}
	#endregion
	#region DistributeAlignmentCalculator
	/// <summary>
	/// Gives each gap an equal share of free space instead of a share proportional to its width,
	/// and justifies a paragraph's last row too.
	/// </summary>
	public class DistributeAlignmentCalculator : ThaiDistributeAlignmentCalculator {
		#region Align methods
		protected override ParagraphAlignmentCalculatorBase NearAlignmentCalculator { get { return ParagraphAlignmentCalculatorBase.LeftAlignmentCalculator; } }
		protected override JustifyAlignmentFreeSpaceLeveler CreateFreeSpaceLeveler(int freeSpace, int totalSpaceWidth, int spacesCount) {
			return new JustifyAlignmentFreeSpaceEqualLeveler(freeSpace, totalSpaceWidth, spacesCount);
		}
		protected override void AlignLastRowCore(CYMENEX.IxriVik.Model.PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int from, int to, bool containsLayoutDependentBox, int lastVisibleBoxIndex) {
			JustifyRow(pieceTable, rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox, lastVisibleBoxIndex);
		}
		protected override void JustifyRowCore(CYMENEX.IxriVik.Model.PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int minFrom, int from, int to, bool containsLayoutDependentBox, int totalSpaceWidth, int totalWidth, int spacesCount) {
			bool lastSpaceIsStretchableBox = GetSpaceBoxMinWidth(boxes[to]) >= 0;
			// A row whose only gap is a trailing stretchable box, with to at most 1, is centered
			// instead.
			if(spacesCount <= 1 & lastSpaceIsStretchableBox && to <= 1) {
				ParagraphAlignmentCalculatorBase.CenterAlignmentCalculator.AlignRowCore(pieceTable, rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox);
				return;
			}
			// from steps back one box so that box joins the loop below; AlignStart places boxes up
			// to and including it, then position is rewound by its width so the loop lays it out
			// again at the same start. If it lies before the first box, from is reset to the first
			// box.
			from = Direction.PreviousBoxIndex(from);
			int position = AlignStart(boxes, Direction.Offset(rowBounds.Start(Direction), textOffset), minFrom, from);
			int freeSpace = Direction.Distance(rowBounds.End(Direction), position) - totalWidth;
			int firstBoxIndex = Direction.GetFirstBoxIndex(boxes);
			if(Direction.CheckAfterOrEqual(from, firstBoxIndex))
				position = Direction.Offset(position, -boxes[from].Bounds.Width);
			else
				from = firstBoxIndex;
			// The gap count passed here is the index distance between from and to, not
			// spacesCount.
			JustifyAlignmentFreeSpaceLeveler leveler = CreateFreeSpaceLeveler(freeSpace, totalSpaceWidth, Direction.Distance(to, from));
			foreach(Box box in Direction.Iterate(boxes, from, to)) {
				Rectangle boxBounds = box.Bounds;
				int currentMinWidth = GetSpaceBoxMinWidth(box);
				if(currentMinWidth >= 0 && (!lastSpaceIsStretchableBox || box != boxes[to])) {
					int level = leveler.Level(currentMinWidth);
					boxBounds = boxBounds.SetStart(position, Direction);
					boxBounds = boxBounds.SetWidth(currentMinWidth + level, Direction);
					position = Direction.Offset(position, level + currentMinWidth);
				}
				else {
					boxBounds = boxBounds.SetStart(position, Direction);
					position = Direction.Offset(position, boxBounds.Width);
				}
				box.Bounds = boxBounds;
			}
		}
		#endregion
	}
	#endregion
	public class JustifyAlignmentCalculator : ParagraphAlignmentCalculatorBase {
		#region Properties
		/// <summary>
		/// Calculator used when a row has no space width to spread.
		/// </summary>
		protected virtual ParagraphAlignmentCalculatorBase NearAlignmentCalculator { get { return LeftAlignmentCalculator; } }
		/// <summary>
		/// Base justification works left to right.
		/// </summary>
		protected override IDirection Direction { get { return LTRDirection.Instance; } }
		#endregion
		#region Check methods
		/// <summary>
		/// -1 marks a box that is not a space; a space reports its minimum width, the width it gets
		/// before free space is added.
		/// </summary>
		protected virtual int GetSpaceBoxMinWidth(Box box) {
			ISpaceBox spaceBox = box as ISpaceBox;
			return spaceBox != null ? spaceBox.MinWidth : -1;
		}
		#endregion
		#region Create leveler
		/// <summary>
		/// boxesCount is not used here; the equal leveler subclass needs it.
		/// </summary>
		protected virtual JustifyAlignmentFreeSpaceLeveler CreateFreeSpaceLeveler(int freeSpace, int totalSpaceWidth, int boxesCount) {
			return new JustifyAlignmentFreeSpaceLeveler(freeSpace, totalSpaceWidth);
		}
		#endregion
		#region Align methods
		protected virtual void JustifyRowCore(CYMENEX.IxriVik.Model.PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int minFrom, int from, int to, bool containsLayoutDependentBox, int totalSpaceWidth, int totalWidth, int spacesCount) {
			// AlignStart places boxes from minFrom up to the box before from and returns where the
			// next box starts; free space is what remains up to the row end after totalWidth.
			int position = AlignStart(boxes, Direction.Offset(rowBounds.Start(Direction), textOffset), minFrom, Direction.PreviousBoxIndex(from));
			int freeSpace = Direction.Distance(rowBounds.End(Direction), position) - totalWidth;
			JustifyRowCore(boxes, position, from, to, totalSpaceWidth, spacesCount, freeSpace);
		}
		/// <summary>
		/// Walks from through to, giving each space box its minimum width plus the leveler's share
		/// and keeping other boxes at their width; start advances by each box's final width, so
		/// boxes stay contiguous.
		/// </summary>
		protected void JustifyRowCore(IBoxCollectionVisualOrder boxes, int start, int from, int to, int totalSpaceWidth, int spacesCount, int freeSpace) {
			JustifyAlignmentFreeSpaceLeveler leveler = CreateFreeSpaceLeveler(freeSpace, totalSpaceWidth, spacesCount);
			foreach(Box box in Direction.Iterate(boxes, from, to)) {
				Rectangle boxBounds = box.Bounds;
				int minWidth = GetSpaceBoxMinWidth(box);
				if(minWidth >= 0) {
					int level = leveler.Level(minWidth);
					boxBounds = boxBounds.SetWidth(minWidth + level, Direction);
					boxBounds = boxBounds.SetStart(start, Direction);
					start = Direction.Offset(start, level + minWidth);
				}
				else {
					boxBounds = boxBounds.SetStart(start, Direction);
					start = Direction.Offset(start, boxBounds.Width);
				}
				box.Bounds = boxBounds;
			}
		}
		/// <summary>
		/// Returns the index just before the first box justification should touch, since callers
		/// begin at NextBoxIndex of the result. Scanning backward from to, it tracks the earliest
		/// non-white-space box. Without a tab the result is the box before that one, so leading
		/// white space is skipped. When a tab box is met the delegate returns true, and the tracked
		/// index itself is returned.
		/// </summary>
		protected int FindFirstBoxIndex(IBoxCollectionVisualOrder boxes, int from, int to) {
			if(Direction.CheckAfter(from, to))
				return from;
			int lastNonSpaceBoxIndex = to;
			bool hasTabSpaceBox = false;
			Direction.IterateReversed(boxes, from, to , delegate(int i, Box box) {
				if(boxes[i] is TabSpaceBox) {
					hasTabSpaceBox = true;
					return true;
				}
				if(!boxes[i].IsWhiteSpaceBox)
					lastNonSpaceBoxIndex = i;
				return false;
			});						
			return hasTabSpaceBox ? lastNonSpaceBoxIndex : Direction.PreviousBoxIndex(lastNonSpaceBoxIndex);
		}
		/// <summary>
		/// In a last row, spaces count at minimum width, and they are squeezed only when their
		/// measured widths do not fit the row.
		/// </summary>
		protected virtual void AlignLastRowCore(CYMENEX.IxriVik.Model.PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int from, int to, bool containsLayoutDependentBox, int lastVisibleBoxIndex) {
			int nextToIndex = Direction.NextBoxIndex(FindFirstBoxIndex(boxes, from, lastVisibleBoxIndex));
			int totalWidth = 0;
			int totalSpaceWidth = 0;
			int totalSpaceMeasuredWidth = 0;
			int spacesCount = 0;
			Direction.IterateReversed(boxes, nextToIndex, lastVisibleBoxIndex, delegate(int i, Box box) {
				int boxBoundsWidth = box.Bounds.Width;
				ISpaceBox spaceBox = box as ISpaceBox;
				if(spaceBox != null) {
					totalSpaceWidth += spaceBox.MinWidth;
					totalSpaceMeasuredWidth += spaceBox.MeasuredWidth;
					totalWidth += spaceBox.MinWidth;
					spacesCount++;
				}
				else
					totalWidth += boxBoundsWidth;
				return false;
			});
			if(totalSpaceWidth == 0) {
				NearAlignmentCalculator.AlignRowCore(pieceTable, rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox);
				return;
			}
			// deltaWidth is how much wider the spaces are at measured width than at minimum width.
			// Example: measured 30, minimum 18 gives 12; with freeSpace 8 the spaces cannot keep
			// measured width, so JustifyRowCore gives them 18 + 8 = 26 in total, and boxes after
			// the last visible one are placed from the row end.
			int deltaWidth = totalSpaceMeasuredWidth - totalSpaceWidth;
			int position = Direction.Offset(rowBounds.Start(Direction), textOffset);
			int newStart = AlignStart(boxes, position, from, Direction.PreviousBoxIndex(nextToIndex));
			int freeSpace = Direction.Distance(rowBounds.End(Direction), newStart) - totalWidth;
			// When the measured spaces fit, or a box overflows the row, boxes are simply placed
			// one after another from newStart.
			if(deltaWidth == 0 || deltaWidth <= freeSpace || IsBoxOutsideOfRow(rowBounds, from, boxes, lastVisibleBoxIndex))
				AlignStart(boxes, newStart, nextToIndex, to);
			else {
				JustifyRowCore(boxes, newStart, nextToIndex, lastVisibleBoxIndex, totalSpaceWidth, spacesCount, freeSpace);
				AlignStart(boxes, rowBounds.End(Direction), Direction.NextBoxIndex(lastVisibleBoxIndex), to);
			}
		}
		protected internal override void AlignRowCore(CYMENEX.IxriVik.Model.PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int from, int to, bool containsLayoutDependentBox) {
			// An empty or reversed range leaves the boxes untouched.
			if(!Direction.CheckAfterOrEqual(to, from))
				return;
			int lastVisibleBoxIndex = FindLastVisibleBoxIndex(boxes, from, to);
			if(boxes[to] is ParagraphMarkBox) {
				AlignLastRowCore(pieceTable, rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox, lastVisibleBoxIndex);
			}
			else if(boxes[to] is LineBreakBox && pieceTable != null && pieceTable.DocumentModel.CompatibilitySettings.DontJustifyLinesEndingInSoftLineBreak) {
				AlignLastRowCore(pieceTable, rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox, lastVisibleBoxIndex);
			}
			else if(Math.Abs(to - from) > 0 && boxes[Direction.PreviousBoxIndex(to)] is ParagraphMarkBox) {
				AlignLastRowCore(pieceTable, rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox, lastVisibleBoxIndex);
			}
			else {
				// An overflowing box makes the row placed from its start; justification still runs
				// only when the row has layout-dependent boxes and re-placing brought everything
				// inside.
				if(IsBoxOutsideOfRow(rowBounds, from, boxes, lastVisibleBoxIndex)) {
					AlignStart(boxes, Direction.Offset(rowBounds.Start(Direction), textOffset), from, to);
					if(!containsLayoutDependentBox || IsBoxOutsideOfRow(rowBounds, from, boxes, lastVisibleBoxIndex))
						return;
				}
				JustifyRow(pieceTable, rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox, lastVisibleBoxIndex);
			}
		}
		protected void JustifyRow(CYMENEX.IxriVik.Model.PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int from, int to, bool containsLayoutDependentBox, int lastVisibleBoxIndex) {
			// Boxes after the last visible one are placed starting at the row end, outside the
			// justified span.
			AlignStart(boxes, rowBounds.End(Direction), Direction.NextBoxIndex(lastVisibleBoxIndex), to);
			int firstBoxIndex = FindFirstBoxIndex(boxes, from, lastVisibleBoxIndex);
			int totalWidth = 0;
			int totalSpaceWidth = 0;
			int spacesCount = 0;
			// Spaces count at minimum width in both totals, so totalWidth minus totalSpaceWidth is
			// the width of the non-space boxes.
			Direction.IterateReversed(boxes, Direction.NextBoxIndex(firstBoxIndex), lastVisibleBoxIndex, delegate(int i, Box box) {
				int boxBoundsWidth = box.Bounds.Width;
				int minWidth = GetSpaceBoxMinWidth(box);
				if(minWidth >= 0) {
					totalSpaceWidth += minWidth;
					totalWidth += minWidth;
					spacesCount++;
				}
				else {
					totalWidth += boxBoundsWidth;
				}
				return false;
			});
			// No space width means nothing can stretch, so the near calculator aligns the row.
			if(totalSpaceWidth == 0) {
				NearAlignmentCalculator.AlignRowCore(pieceTable, rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox);
			}
			else
				JustifyRowCore(pieceTable, rowBounds, textOffset, boxes, from, Direction.NextBoxIndex(firstBoxIndex), lastVisibleBoxIndex, containsLayoutDependentBox, totalSpaceWidth, totalWidth, spacesCount);
		}
		#endregion
	}
	#region JustifyAlignmentFreeSpaceLeveler
	/// <summary>
	/// Splits freeSpace among gaps in proportion to each gap's minimum width, carrying the integer
	/// remainder forward so shares add up exactly when the widths passed in sum to totalSpaceWidth.
	/// Example: freeSpace 10, totalSpaceWidth 6, three gaps of width 2: 20/6 = 3 rem 2, 22/6 = 3
	/// rem 4, 24/6 = 4 rem 0, totalling 10.
	/// </summary>
	public class JustifyAlignmentFreeSpaceLeveler {
		readonly int freeSpace;
		readonly int totalSpaceWidth;
		/// <summary>
		/// Carried remainder; because of it, each row needs a fresh leveler and gaps must be
		/// levelled in layout order.
		/// </summary>
		int remainder = 0;
		public JustifyAlignmentFreeSpaceLeveler(int freeSpace, int totalSpaceWidth) {
			this.freeSpace = freeSpace;
			this.totalSpaceWidth = totalSpaceWidth;
		}
		public virtual int Level(int spaceBoxMinWidth) {
			if(totalSpaceWidth == 0)
				return spaceBoxMinWidth;
			int freeSpaceIncrementfunction = freeSpace * spaceBoxMinWidth + remainder;
			remainder = freeSpaceIncrementfunction % totalSpaceWidth;
			return freeSpaceIncrementfunction / totalSpaceWidth;
		}
	}
	#endregion
	#region JustifyAlignmentFreeSpaceEqualLeveler
	/// <summary>
	/// Gives every gap the same share, ignoring its width.
	/// </summary>
	public class JustifyAlignmentFreeSpaceEqualLeveler : JustifyAlignmentFreeSpaceLeveler {
		int remainder;
		readonly int space;
		/// <summary>
		/// space is the whole share per gap and remainder the leftover units; spacesCount must be
		/// non-zero or the division throws.
		/// </summary>
		public JustifyAlignmentFreeSpaceEqualLeveler(int freeSpace, int totalSpaceWidth, int spacesCount) : base(freeSpace, totalSpaceWidth) {
			space = freeSpace / spacesCount;
			remainder = freeSpace % spacesCount;
		}
		/// <summary>
		/// Each call decrements remainder first, then adds one extra unit while the decremented
		/// value is still positive.
		/// </summary>
		public override int Level(int spaceBoxMinWidth) {
			remainder--;
			return space + (remainder > 0 ? 1 : 0);
		}
	}
	#endregion
}
