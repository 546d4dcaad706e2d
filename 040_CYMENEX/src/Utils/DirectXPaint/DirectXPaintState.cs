/*
 * Snapshots a Direct2D device context's clip counts and interpolation mode at construction,
 * alongside GDI+ graphics state, matrix, clip state and layer that are filled in later through
 * internal setters.
 */
namespace CYMENEX.Utils.DirectXPaint
{
	using CYMENEX.Utils.Drawing;
	using System.Drawing.Drawing2D;

	[System.CLSCompliant(false)]
	public class DirectXPaintState
	{
		public DirectXPaintState(Direct2DDeviceContext dc)
		{
			this.ClipCount = dc.ClipCount;
			this.PathClipCount = dc.PathClipCount;
			this.InterpolationMode = dc.InterpolationMode;
		}

		public GraphicsState GraphicsState { get; internal set; }

		public DxMatrix Matrix { get; internal set; }

		public GraphicsClipState ClipState { get; internal set; }

		public DirectXLayerInfo LayerInfo { get; internal set; }

		public InterpolationMode InterpolationMode { get; internal set; }

		public int ClipCount { get; set; }

		public int PathClipCount { get; set; }
	}
}
