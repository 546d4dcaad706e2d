/*
 * Represents a floating object's anchor as a zero-descent box in a row. It exports nothing and
 * creates no hit-test manager. It keeps four rectangles for the drawing object, reached through
 * IDrawingObjectBox and filled in bulk by CopyFrom. The container run is fetched from the piece
 * table on first request and then cached, unless SetDrawingObjectRun has already supplied it.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Layout
{
	#region FloatingObjectAnchorBox
	public class FloatingObjectAnchorBox : SinglePositionBox, IDrawingObjectBox, ISupportsCopyFrom<IDrawingObjectBox>
	{
		DrawingObjectContainerRun drawingObjectRun;
		Rectangle relativeOutlineObjectBounds;
		Rectangle relativeActualSizeBounds;
		Rectangle relativeContentBounds;
		Rectangle wrapBounds;
		public override Box CreateBox()
		{
			return new FloatingObjectAnchorBox();
		}
		public override RowBoxType RowBoxType { get { return RowBoxType.Other; } }
		public bool ExcludeFromLayout { get; set; }
		public override bool IsVisible { get { return true; } }
		public override bool IsWhiteSpaceBox { get { return false; } }
		public override bool IsLineBreak { get { return false; } }
		public override bool UseAscentAndDescentFromFontInfo { get { return false; } }
		public override bool IsAnchor { get { return true; } }
		internal DrawingObjectBox FloatingObjectBox { get; set; }
		public Rectangle WrapBounds { get { return wrapBounds; } set { wrapBounds = value; } }
		/// <summary>
		/// The interface's Bounds maps to wrapBounds, not to the inherited Bounds that
		/// CalcAscentAndFree measures, so the two can hold different rectangles.
		/// </summary>
		Rectangle IDrawingObjectBox.Bounds { get { return wrapBounds; } set { wrapBounds = value; } }
		Rectangle IDrawingObjectBox.RelativeContentBounds { get { return relativeContentBounds; } set { relativeContentBounds = value; } }
		Rectangle IDrawingObjectBox.RelativeActualSizeBounds { get { return relativeActualSizeBounds; } set { relativeActualSizeBounds = value; } }
		Rectangle IDrawingObjectBox.RelativeOutlineBounds { get { return relativeOutlineObjectBounds; } set { relativeOutlineObjectBounds = value; } }
		public override int CalcDescent(PieceTable pieceTable)
		{
			return 0;
		}
		public DrawingObjectContainerRun GetDrawingObjectRun(PieceTable pieceTable)
		{
			// Only the first call reads the run, and later calls return that cached run whatever
			// piece table they pass. The cast throws InvalidCastException if the run is of another
			// type.
			if (drawingObjectRun == null)
				drawingObjectRun = (DrawingObjectContainerRun)GetRun(pieceTable);
			return drawingObjectRun;
		}
		internal void SetDrawingObjectRun(DrawingObjectContainerRun drawingObjectRun)
		{
			this.drawingObjectRun = drawingObjectRun;
		}
		public override int CalcAscentAndFree(PieceTable pieceTable)
		{
			// The whole inherited height counts as ascent and descent is zero, so the box sits
			// entirely above the baseline: a height of 40 gives ascent 40 and descent 0.
			return Bounds.Height;
		}
		public override int CalcBaseAscentAndFree(PieceTable pieceTable)
		{
			return CalcAscentAndFree(pieceTable);
		}
		public override int CalcBaseDescent(PieceTable pieceTable)
		{
			return CalcDescent(pieceTable);
		}
		/// <summary>
		/// Reports false while no FloatingObjectBox is attached, and the setter ignores any
		/// assigned value.
		/// </summary>
		public bool Formatted { get { return FloatingObjectBox != null ? FloatingObjectBox.Formatted : false; } set { } }
		public override void ExportTo(Export.IDocumentLayoutExporter exporter)
		{
		}
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator)
		{
			return null;
		}
		#region ISupportsCopyFrom<IDrawingObjectBox> Members
		/// <summary>
		/// Copies only the four rectangles; the cached run, ExcludeFromLayout and FloatingObjectBox
		/// stay as they were.
		/// </summary>
		public void CopyFrom(IDrawingObjectBox value)
		{
			wrapBounds = value.Bounds;
			relativeActualSizeBounds = value.RelativeActualSizeBounds;
			relativeContentBounds = value.RelativeContentBounds;
			relativeOutlineObjectBounds = value.RelativeOutlineBounds;
		}
		#endregion
	}
	#endregion
}
