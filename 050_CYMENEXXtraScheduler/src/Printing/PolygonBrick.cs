/*
 * Printing brick for a polygon plus the exporter that draws it. Which constructor is used decides
 * whether the polygon is filled with a brush or outlined with a pen. The exporter scales the
 * points to fit the brick rectangle on GDI graphics. It draws nothing for a zero-sized rectangle
 * or non-GDI graphics.
 */
using CYMENEX.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.BrickExporters;
namespace CYMENEX.XtraScheduler.Printing {
    [BrickExporter(typeof(PolygonBrickExporter))]
	public class PolygonBrick : EmptyBrick, IDisposable {
		Pen pen;
		Brush brush;
		Point[] points;
		bool fillBackground;
		public PolygonBrick(Pen pen, Point[] relativePoints) {
			// Cloned so the brick owns its pen and Dispose leaves the caller's pen alone; the
			// points array is kept by reference, not copied.
			this.pen = (Pen)pen.Clone();
			this.points = relativePoints;
			this.fillBackground = false;
		}
		public PolygonBrick(Brush brush, Point[] relativePoints) {
			this.brush = (Brush)brush.Clone();
			this.points = relativePoints;
			this.fillBackground = true;
		}
		internal Brush Brush {
			get { return brush; }
		}
		internal Pen Pen {
			get { return pen; }
		}
		internal Point[] Points {
			get { return points; }
		}
		internal bool FillBackground {
			get { return fillBackground; }
		}
		#region IDisposable Members
		/// <summary>
		/// Disposes only the cloned pen or brush, then clears the fields before base disposal.
		/// </summary>
		public override void Dispose() {
			if(brush != null)
				brush.Dispose();
			brush = null;
			if(pen != null)
				pen.Dispose();
			pen = null;
			points = null;
			base.Dispose();
		}
		#endregion
	}
	public class PolygonBrickExporter : BrickExporter {
		private PolygonBrick PolygonBrick { get { return (PolygonBrick)BrickObject; } }
		public override void Draw(IGraphics gr, RectangleF rect) {
			if (rect.Width == 0 || rect.Height == 0)
				return;
			System.Drawing.Graphics graphics = (gr as GdiGraphics)?.Graphics;
			if(graphics == null)
				return;
			// Saved so the finally block can restore it even if drawing throws. Resetting and then
			// prepending the old matrix puts the original transform back.
			DXMatrix oldTransform = gr.Transform;
			try {
				ApplyTransform(gr, rect);
				if(PolygonBrick.FillBackground)
					graphics.FillPolygon(PolygonBrick.Brush, PolygonBrick.Points);
				else
					graphics.DrawPolygon(PolygonBrick.Pen, PolygonBrick.Points);
			} finally {
				gr.ResetTransform();
				gr.MultiplyTransform(oldTransform, DXMatrixOrder.Prepend);
			}
		}
		protected internal virtual void ApplyTransform(IGraphics gr, RectangleF brickRect) {
			RectangleF bounds = Native.PrintingHelper.GetPointBounds(PolygonBrick.Points);
			gr.TranslateTransform(brickRect.X, brickRect.Y, DXMatrixOrder.Prepend);
			// Maps the extent returned by GetPointBounds onto the brick rectangle. For example, an
			// extent 10 wide and 20 high in a 50x40 rectangle scales by 5 and 2.
			gr.ScaleTransform(brickRect.Width / bounds.Width, brickRect.Height / bounds.Height, DXMatrixOrder.Prepend);
		}
	}
}
