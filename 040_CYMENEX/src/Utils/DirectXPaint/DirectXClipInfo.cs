/*
 * Pairs a clip rectangle with the transform matrix it was recorded under.
 */
namespace CYMENEX.Utils.DirectXPaint
{
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using CYMENEX.Utils.Drawing;

	[System.CLSCompliant(false)]
	public class DirectXClipInfo
	{
		public DirectXClipInfo(RectangleF bounds, DxMatrix m)
		{
			this.Bounds = bounds;
			this.Transform = m;
		}

		/// <summary>
		/// Fixed after construction; only Transform can be reassigned.
		/// </summary>
		public RectangleF Bounds { get; private set; }

		public DxMatrix Transform { get; set; }
	}
}
