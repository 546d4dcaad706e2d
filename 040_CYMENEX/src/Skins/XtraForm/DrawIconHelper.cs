/*
 * Renders an icon into a new bitmap of a given size, stretched to fill it and optionally mirrored
 * left to right through the graphics transform.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.Skins.XtraForm
{
	internal static class DrawIconHelper
	{
		public static Bitmap CreateBitmapByIcon(Icon icon, Size bitmapSize, bool flipHorizontal)
		{
			Bitmap bitmap = new Bitmap(bitmapSize.Width, bitmapSize.Height);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				PrepareGraphics(graphics, bitmapSize, icon, flipHorizontal);
				using (Bitmap bitmap2 = icon.ToBitmap())
				{
					graphics.DrawImage(bitmap2, 0, 0);
				}
			}
			return bitmap;
		}

		private static void PrepareGraphics(Graphics bitmapGraphics, Size bitmapSize, Icon icon, bool flipHorizontal)
		{
			bitmapGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			bitmapGraphics.CompositingQuality = CompositingQuality.HighQuality;
			bitmapGraphics.SmoothingMode = SmoothingMode.HighQuality;
			bitmapGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			// A 16-pixel icon drawn into a 32-pixel bitmap gets a factor of 2.
			float scaleX = (float)bitmapSize.Width / (float)icon.Width;
			float scaleY = (float)bitmapSize.Height / (float)icon.Height;
			if (flipHorizontal)
			{
				bitmapGraphics.ScaleTransform(0f - scaleX, scaleY);
				// This translate is prepended, so it applies first: x maps to (iconWidth - x) *
				// scaleX, sending 0 to 32 and 16 to 0.
				bitmapGraphics.TranslateTransform(-icon.Width, 0f);
			}
			else
			{
				bitmapGraphics.ScaleTransform(scaleX, scaleY);
			}
		}
	}
}
