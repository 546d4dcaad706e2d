/*
 * Adapts the shared CellBorderPainter to a GDI+ Graphics taken from a GraphicsCache. The
 * constructor hands this object to the core painter as its IPatternLinePaintingSupport, so border,
 * grid and diagonal drawing requests go through the core painter and return here. The core painter
 * then calls DrawLine, DrawLines, FillPath and the pen and brush factory methods. Those methods
 * turn the platform-neutral DXPen, DXBrush and DXGraphicsPath objects into GDI+ objects and draw
 * on cache.Graphics.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.View;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils.Drawing;

using DXGraphicsPath = CYMENEX.Drawing.DXGraphicsPath;

namespace CYMENEX.SyvoRia.Drawing {
	public class WinFormsCellBorderPainter : IPatternLinePaintingSupport {
		readonly WorksheetLayout layout;
		readonly GraphicsCache cache;
		readonly CellBorderPainter corePainter;
		/// <summary>
		/// The zoom factor is fixed on the core painter at construction, so a zoom change needs a
		/// new instance.
		/// </summary>
		public WinFormsCellBorderPainter(WorksheetLayout layout, GraphicsCache cache, float zoomFactor) {
			this.layout = layout;
			this.cache = cache;
			this.corePainter = new CellBorderPainter(layout, this);
			corePainter.ZoomFactor = zoomFactor;
		}
		public WorksheetLayout Layout { get { return layout; } }
		public DocumentModel DocumentModel { get { return Layout.Worksheet.Workbook; } }
		public void DrawBorders(Pane pane, WorksheetLayout layout) {
			corePainter.DrawBorders(pane, layout);
		}
		public void DrawGridLines(Pane pane, WorksheetLayout layout) {
			corePainter.DrawGridLines(pane, layout);
		}
		public void DrawDiagonalBorders(LayoutTileCell layoutCell, Rectangle cellBounds) {
			corePainter.DrawDiagonalBorders(layoutCell, cellBounds, DrawDiagonalBorderCore);
		}
		/// <summary>
		/// Passed to the core painter as a callback for each diagonal line. Only diagonals switch
		/// to anti-aliasing. The mode saved beforehand is restored in finally, so horizontal and
		/// vertical borders and grid lines drawn later keep the caller's smoothing mode, even when
		/// Draw throws.
		/// </summary>
		void DrawDiagonalBorderCore(SpreadsheetPatternLinePainter painter, BorderLine borderLine, PointF from, PointF to, XlBorderLineStyle style, Color color, float thickness) {
			Graphics graphics = cache.Graphics;
			SmoothingMode sm = graphics.SmoothingMode;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			try {
				borderLine.Draw(painter, from, to, color, thickness);
			} finally {
				graphics.SmoothingMode = sm;
			}
		}
		#region IPatternLinePaintingSupport Members
		/// <summary>
		/// A GDI+ pen is built from the DXPen on every call and disposed right after drawing; the
		/// DXPen itself stays with the caller, who frees it through ReleasePen.
		/// </summary>
		public void DrawLine(DXPen pen, float x1, float y1, float x2, float y2) {
			using (Pen gdiPen = SystemDrawingConverter.CreatePen(pen))
				cache.Graphics.DrawLine(gdiPen, x1, y1, x2, y2);
		}
		public void DrawLines(DXPen pen, PointF[] points) {
			using (Pen gdiPen = SystemDrawingConverter.CreatePen(pen))
				cache.Graphics.DrawLines(gdiPen, points);
		}
		public void FillPath(DXBrush brush, DXGraphicsPath path) {
			cache.Graphics.FillPath(SystemDrawingConverter.CreateBrush(brush), SystemDrawingConverter.UnwrapGraphicsPath(path));
		}
		public DXBrush GetBrush(Color color) {
			return new DXSolidBrush(color);
		}
		/// <summary>
		/// Both pen overloads set the start and end caps to NoAnchor, so line ends get no anchor
		/// decoration.
		/// </summary>
		public DXPen GetPen(Color color, float thickness) {
			return new DXPen(color, thickness) { EndCap = DXLineCap.NoAnchor, StartCap = DXLineCap.NoAnchor };
		}
		public DXPen GetPen(Color color) {
			return new DXPen(color) { EndCap = DXLineCap.NoAnchor, StartCap = DXLineCap.NoAnchor };
		}
		public void ReleaseBrush(DXBrush brush) {
			brush.Dispose();
		}
		public void ReleasePen(DXPen pen) {
			pen.Dispose();
		}
		#endregion
	}
}
