/*
 * Clips an image to the shape of a GraphicsPath. CreateMaskedImage fills the path onto a blank
 * bitmap of the target size, stretches the image to that size, and scales each pixel's alpha by
 * the mask's alpha. DrawMaskedImage then draws that bitmap, optionally through a color matrix, and
 * disposes it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;
namespace CYMENEX.Utils.Drawing {
	internal static class DxHtmlImageHelper {
		public static void DrawMaskedImage(Graphics g, GraphicsPath maskPath, Image image, Rectangle destRect, ColorMatrix colorMatrix = null) {
			// A Bitmap with a zero or negative side cannot be created, so such targets draw
			// nothing.
			if(destRect.Width <= 0 || destRect.Height <= 0)
				return;
			using(Image img = CreateMaskedImage(maskPath, image, destRect)) {
				if(colorMatrix == null)
					g.DrawImageUnscaled(img, destRect.Location);
				else
					using(ImageAttributes attr = new ImageAttributes()) {
						attr.SetColorMatrix(colorMatrix);
						g.DrawImage(img, new Rectangle(destRect.Location, img.Size), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr);
					}
			}
		}
		[SecuritySafeCritical]
		public static Image CreateMaskedImage(GraphicsPath maskPath, Image image, Rectangle destRect) {
			RectangleF pathBounds = maskPath.GetBounds();
			var imageOffset = new PointF(pathBounds.X - destRect.X, pathBounds.Y - destRect.Y);
			Bitmap dest = new Bitmap(destRect.Width, destRect.Height);
			using(Graphics g = Graphics.FromImage(dest)) {
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				// The net shift is minus destRect's corner: with destRect.X 10 and path X 15 the
				// offset is 5, so x 15 lands on pixel 5.
				g.TranslateTransform(-pathBounds.X + imageOffset.X, -pathBounds.Y + imageOffset.Y);
				// Antialiasing gives partial alpha along the path's edges, which softens the clip.
				g.FillPath(Brushes.Black, maskPath); 
			}
			Bitmap original = new Bitmap(dest.Width, dest.Height);
			using(Graphics g = Graphics.FromImage(original)) {
				g.DrawImage(image, new Rectangle(Point.Empty, dest.Size), new Rectangle(Point.Empty, image.Size), GraphicsUnit.Pixel);
			}
			BitmapData bmDataOfMask = original.LockBits(new Rectangle(Point.Empty, original.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			BitmapData bmDataOfResult = dest.LockBits(new Rectangle(Point.Empty, dest.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			try {
				int byteCount = original.Width * original.Height * 4;
				byte[] originalBytes = new byte[byteCount];
				byte[] maskBytes = new byte[byteCount];
				Marshal.Copy(bmDataOfMask.Scan0, originalBytes, 0, byteCount);
				Marshal.Copy(bmDataOfResult.Scan0, maskBytes, 0, byteCount);
				// Byte 3 of each four-byte ARGB pixel is alpha, so image alpha 200 under mask
				// alpha 128 becomes 100.
				for(int i = 3; i < originalBytes.Length; i += 4) {
					float alha = maskBytes[i] / 255f;
					originalBytes[i] = (byte)(originalBytes[i] * alha);
				}
				Marshal.Copy(originalBytes, 0, bmDataOfMask.Scan0, byteCount);
			}
			finally {
				original.UnlockBits(bmDataOfMask); 
				dest.UnlockBits(bmDataOfResult);
				// Only the returned bitmap survives, and the caller owns it.
				dest.Dispose();
			}
			return original;
		}
	}
}
