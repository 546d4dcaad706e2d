/*
 * Draws a CheckBoxBrick as a filled square with a border and, when checked, a cross. Sizes are
 * given in pixels and converted to layout units at the target's DPI.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.BrickExporters;
#region CYMENEX.IxriVik.Layout.Export
namespace CYMENEX.IxriVik.Layout.Export {
	#region CheckBoxBrickExporter
	public class CheckBoxBrickExporter : VisualBrickExporter {
		/// <summary>
		/// Left empty because the background is filled in DrawClientContent over the converted
		/// bounds.
		/// </summary>
		protected override void DrawBackground(IGraphics gr, RectangleF rect) {
		}
		protected override void DrawClientContent(IGraphics gr, RectangleF clientRect) {
			CheckBoxBrick brick = Brick as CheckBoxBrick;
			RectangleF bounds = brick.UnitConverter.DocumentsToLayoutUnits(clientRect);
			gr.FillRectangle(gr.GetBrush(brick.BackColor), bounds);
			// The border is 2 pixels wide at the current DPI; the Inset alignment keeps it inside
			// the bounds.
			int thickness = brick.UnitConverter.PixelsToLayoutUnits(2, gr.Dpi);
			using (DXPen pen = new DXPen(brick.LineColor, thickness)) {
				pen.Alignment = DXPenAlignment.Inset;
				gr.DrawRectangle(pen, bounds);
			}
			if (brick.CheckBoxChecked)
				DrawCheckBoxState(gr, brick, bounds, thickness);
		}
		/// <summary>
		/// Insets the two diagonals by the border thickness so the cross stays clear of the border.
		/// For example, with bounds 0 to 20 and a thickness of 2 it runs from 2 to 18. CloseFigure
		/// keeps the diagonals as separate strokes instead of one joined path.
		/// </summary>
		void DrawCheckBoxState(IGraphics gr, CheckBoxBrick brick, RectangleF bounds, int thickness) {
			DXGraphicsPath path = new DXGraphicsPath(DXFillMode.Alternate);
			float leftEdge = bounds.Left + thickness;
			float topEdge = bounds.Top + thickness;
			float rightEdge = bounds.Right - thickness;
			float bottomEdge = bounds.Bottom - thickness;
			path.AddLine(new PointF(leftEdge, topEdge), new PointF(rightEdge, bottomEdge));
			path.CloseFigure();
			path.AddLine(new PointF(rightEdge, topEdge), new PointF(leftEdge, bottomEdge));
			path.CloseFigure();
			int lineThickness = brick.UnitConverter.PixelsToLayoutUnits(1, gr.Dpi);
			using (DXPen pen = new DXPen(brick.LineColor, lineThickness)) {
				gr.DrawPath(pen, path);
				gr.DrawPath(pen, path);
			}
		}
	}
	#endregion
}
#endregion
