/*
 * Owns COM references to a WIC bitmap, a Direct2D render target and an optional Direct2D image,
 * releasing them on Dispose.
 */
namespace CYMENEX.Utils.DirectXPaint
{
	using CYMENEX.Utils.Drawing;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Security;

	[System.CLSCompliant(false)]
	public class RenderBitmap : System.IDisposable
	{
		[SecuritySafeCritical]
		public void Dispose()
		{
			if (this.WicBitmap != null)
			{
				Marshal.ReleaseComObject(this.WicBitmap);
			}
			this.WicBitmap = null;
			if (this.RenderTarget != null)
			{
				Marshal.ReleaseComObject(this.RenderTarget);
			}
			// Releasing the image also clears UseCachedImage, so the cached-image flag is reset
			// too.
			this.ReleaseImage();
			this.RenderTarget = null;
			this.Size = Size.Empty;
			this.IsDisposed = true;
		}

		[SecuritySafeCritical]
		public void ReleaseImage()
		{
			if (this.Image != null)
			{
				Marshal.ReleaseComObject(this.Image);
			}

			// Nulling each property after release lets a repeated Dispose or ReleaseImage call
			// skip ReleaseComObject.
			this.Image = null;
			this.UseCachedImage = false;
		}

		internal bool UseCachedImage { get; set; }

		public ID2D1Image Image { get; set; }

		public ID2D1RenderTarget RenderTarget { get; internal set; }

		public Size Size { get; internal set; }

		public IWICBitmap WicBitmap { get; internal set; }

		public bool IsDisposed { get; internal set; }
	}
}
