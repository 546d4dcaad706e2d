/*
 * Resizes an image to an exact pixel size using high-quality bicubic interpolation, always
 * returning a new image that the caller owns.
 */
using System.Drawing.Drawing2D;

namespace CYMENEX.Utils
{
    using System.Drawing;

    static class DPIAwareImageUtils
    {
        public static Image ScaleImage(Image image, Size size)
        {
            // A same-size request is still cloned, so callers can dispose the result without
            // touching the source image.
            if (size == image.Size)
                return (Image)image.Clone();
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (global::System.Drawing.Graphics graphics = global::System.Drawing.Graphics.FromImage(bitmap))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // The whole source is drawn into the whole target, so the aspect ratio changes if
                // the two sizes differ in shape.
                graphics.DrawImage(image, new Rectangle(Point.Empty, size), new Rectangle(Point.Empty, image.Size), GraphicsUnit.Pixel);
            }
            return bitmap;
        }
    }
}
