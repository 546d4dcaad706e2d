/*
 * Records an optional transform and optional clip bounds with their clip matrix.
 */
namespace CYMENEX.Utils.DirectXPaint
{
	using CYMENEX.Utils.Drawing;

	public class DirectXContextState
	{
		public DxMatrix? Transform { get; set; }

		public DxMatrix ClipTransform { get; set; }

		public System.Drawing.RectangleF? ClipBounds { get; set; }
	}
}
