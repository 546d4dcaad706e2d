/*
 * Pairs a Direct2D geometry with a weak reference to the GraphicsPath it came from, so the cache
 * can check identity without keeping the path alive. Dispose releases the COM geometry once, and
 * later calls find it null.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
	[CLSCompliant(false)]
	public class GraphicsPathGeometry : IDisposable
	{
		public ID2D1PathGeometry Geometry { get; set; }

		public PathData PathData { get; set; }

		public WeakReference Reference { get; set; }

		public D2D1_FIGURE_END FigureEnd { get; set; }

		public GraphicsPathGeometry(GraphicsPath gPath, PathData pathData, ID2D1PathGeometry geometry, D2D1_FIGURE_END figureEnd)
		{
			Geometry = geometry;
			Reference = new WeakReference(gPath);
			PathData = pathData;
			FigureEnd = figureEnd;
		}

		[SecuritySafeCritical]
		public void Dispose()
		{
			if (Geometry != null)
			{
				Marshal.ReleaseComObject(Geometry);
				Geometry = null;
			}
			Reference = null;
			PathData = null;
		}
	}
}
