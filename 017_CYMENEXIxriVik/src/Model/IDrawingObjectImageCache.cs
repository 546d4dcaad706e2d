/*
 * Declares a cached image for given bounds, its render bounds, and clearing.
 */
using System.Drawing;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model {
	public interface IDrawingObjectImageCache {
		OfficeImage GetCachedImage(Rectangle bounds);
		Rectangle GetRenderBounds();
		void ClearCachedImage();
	}
}
