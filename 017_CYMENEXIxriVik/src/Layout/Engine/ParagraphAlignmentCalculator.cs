/*
 * Subclasses of ParagraphAlignmentCalculatorBase position the boxes between indices from and to
 * within a row's bounds, and each one fixes Direction to the left-to-right strategy. Left
 * alignment packs the boxes from the row start plus the text offset, and right alignment delegates
 * to AlignEnd. Center alignment measures the visible boxes and places them so that they sit around
 * the middle of the row. The kashida justify variant changes only the width reported for space
 * boxes.
 */
using System.Drawing;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Layout.Engine
{
	public class LeftAlignmentCalculator : ParagraphAlignmentCalculatorBase
	{
		protected override IDirection Direction { get { return LTRDirection.Instance; } }
		protected internal override void AlignRowCore(PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int from, int to, bool containsLayoutDependentBox)
		{
			// The boxes are packed starting at the row's left edge plus textOffset.
			AlignStart(boxes, Direction.Offset(IDirectionExt.Start(rowBounds, Direction), textOffset), from, to);
		}
	}
	public class RightAlignmentCalculator : ParagraphAlignmentCalculatorBase
	{
		protected override IDirection Direction { get { return LTRDirection.Instance; } }
		protected internal override void AlignRowCore(PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int from, int to, bool containsLayoutDependentBox)
		{
			AlignEnd(rowBounds, textOffset, boxes, from, to, containsLayoutDependentBox);
		}
		/// <summary>
		/// For right alignment, the section box is placed at the row's end.
		/// </summary>
		protected internal override int GetSectionBoxStart(Rectangle rowBounds)
		{
			return IDirectionExt.End(rowBounds, Direction);
		}
	}
	public class CenterAlignmentCalculator : ParagraphAlignmentCalculatorBase
	{
		protected override IDirection Direction { get { return LTRDirection.Instance; } }
		protected internal override void AlignRowCore(PieceTable pieceTable, Rectangle rowBounds, int textOffset, IBoxCollectionVisualOrder boxes, int from, int to, bool containsLayoutDependentBox)
		{
			// A range where to lies before from is left unchanged.
			if (!Direction.CheckAfterOrEqual(to, from))
				return;
			int lastBox = FindLastVisibleBoxIndex(boxes, from, to);
			// If the visible boxes overflow the row, they are first aligned to the start. The
			// method stops there unless the row contains a layout-dependent box and the boxes now
			// fit.
			if (IsBoxOutsideOfRow(rowBounds, from, boxes, lastBox))
			{
				AlignStart(boxes, Direction.Offset(IDirectionExt.Start(rowBounds, Direction), textOffset), from, to);
				if (!containsLayoutDependentBox || IsBoxOutsideOfRow(rowBounds, from, boxes, lastBox))
					return;
			}
			// Space boxes are counted at MinWidth, so spaces are shrunk before centering.
			int width = 0;
			foreach (Box box in Direction.Iterate(boxes, from, lastBox))
			{
				ISpaceBox spaceBox = box as ISpaceBox;
				if (spaceBox != null)
					width += spaceBox.MinWidth;
				else
					width += box.Bounds.Width;
			}
			// The start is (left + right - width + textOffset) / 2. For example, left 0, right
			// 200, width 100 and offset 0 give a start of 50, so the boxes span 50 to 150; the
			// integer division truncates.
			int start = (Direction.Offset(
				IDirectionExt.Start(rowBounds, Direction) + IDirectionExt.End(rowBounds, Direction), -width 
				+ textOffset)) / 2;
			foreach (Box box in Direction.Iterate(boxes, from, lastBox))
			{
				Rectangle bounds = box.Bounds;
				ISpaceBox spaceBox = box as ISpaceBox;
				if (spaceBox != null)
					bounds = IDirectionExt.SetWidth(bounds, spaceBox.MinWidth, Direction);
				bounds = IDirectionExt.SetStart(bounds, start, Direction);
				start = Direction.Offset(start, bounds.Width);
				box.Bounds = bounds;
			}
			// Boxes after lastBox are placed from where the visible run ends.
			AlignStart(boxes, start, Direction.NextBoxIndex(lastBox), to);
		}
		protected internal override int GetSectionBoxStart(Rectangle rowBounds)
		{
			// For center alignment, the section box is placed at the middle of the row.
			return Direction.Offset(IDirectionExt.Start(rowBounds, Direction), rowBounds.Width / 2);
		}
	}
	public class JustifyKashidaAlignmentCalculator : JustifyAlignmentCalculator
	{
		/// <summary>
		/// Only growable kashida space boxes report their MinWidth; every other box gets -1.
		/// </summary>
		protected override int GetSpaceBoxMinWidth(Box box)
		{
			IKashidaSpaceBox kashida = box as IKashidaSpaceBox;
			if (kashida != null && kashida.CanGrow)
			{
				return kashida.MinWidth;
			}
			return -1;
		}
	}
}
