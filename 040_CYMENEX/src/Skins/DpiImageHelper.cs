/*
 * Builds DPI-scaled copies of skin images and glyphs, and rescales standalone images.
 * CopySkinImage and CopySkinGlyph clone the skin object, scale its sizing margins, and pass the
 * clone to CopySkinImageCore. For SVG images, CopySkinImageCore drops the bitmap data and scales
 * only the reported size. For other images it resizes each part through ResizeImage and stitches
 * the parts back into one strip. Bitmaps created, drawn or disposed here are tallied in
 * SkinCounters.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Skins.Info;

namespace CYMENEX.Skins {
    public static class DpiImageHelper {
        [System.Security.SecuritySafeCritical]
        static System.Drawing.Image ResizeImageNoAntialias(System.Drawing.Image img, int width, int height) {
            System.Drawing.Bitmap image = new Bitmap(width, height, img.PixelFormat);
            SkinCounters.CreateBitmap++;
            SkinCounters.CreateBitmapMemSize += width * height * 4;
            SkinCounters.SetPixelCounter += width * height;
            image.SetResolution(img.HorizontalResolution, img.VerticalResolution);
            System.Drawing.Bitmap bitmap = (Bitmap)img;
            BitmapData srcData = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            IntPtr pSrc = srcData.Scan0;
            int bytesPerPixel = SolidColorHelper.CalcBytesPerPixel(bitmap.PixelFormat);
            BitmapData destData = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.WriteOnly, image.PixelFormat);
            IntPtr pDest = destData.Scan0;
            for(int y = 0; y < destData.Height; y++) {
                int off = y * destData.Stride;
                for(int x = 0; x < destData.Width; x++, off += bytesPerPixel) {
                    int p = y * srcData.Height / destData.Height * srcData.Stride + x * srcData.Width / destData.Width * bytesPerPixel;
                    if(bytesPerPixel == 3) {
                        Marshal.WriteByte(pDest, off, Marshal.ReadByte(pSrc, p));
                        Marshal.WriteByte(pDest, off + 1, Marshal.ReadByte(pSrc, p + 1));
                        Marshal.WriteByte(pDest, off + 2, Marshal.ReadByte(pSrc, p + 2));
                    }
                    else
                        Marshal.WriteInt32(pDest, off, Marshal.ReadInt32(pSrc, p));
                }
            }
            bitmap.UnlockBits(srcData);
            image.UnlockBits(destData);
            return image;
        }
        /// <summary>
        /// The Bitmap constructor already draws a scaled copy. The canvas is then cleared to
        /// transparent and the whole source is drawn again, so only that second draw ends up in the
        /// result and transparent source areas stay transparent.
        /// </summary>
        static System.Drawing.Image ResizeImageAntialias(System.Drawing.Image img, int width, int height) {
            System.Drawing.Image image = new Bitmap(img, width, height);
            SkinCounters.CreateBitmap++;
            SkinCounters.CreateBitmapMemSize += width * height * 4;
            ((Bitmap)image).SetResolution(img.HorizontalResolution, img.VerticalResolution);
            using(Graphics g = Graphics.FromImage(image)) {
                g.Clear(Color.Transparent);
                g.DrawImage(img, new Rectangle(0, 0, width, height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                SkinCounters.DrawBitmapCounter++;
            }
            return image;
        }
        /// <summary>
        /// Shrinking in either dimension takes the smoothed path. For example, 32x16 to 24x24
        /// smooths because the width drops, while 16x16 to 24x24 uses the direct pixel copy.
        /// </summary>
        static System.Drawing.Image ResizeImage(System.Drawing.Image img, int width, int height) {
            if(img.Width > width || img.Height > height)
                return ResizeImageAntialias(img, width, height);
            return ResizeImageNoAntialias(img, width, height);
        }
        /// <summary>
        /// Fills the cloned res and returns that same object. SVG images keep only their name, and
        /// their ImageSize is scaled by the rounded factor when bitmap scaling is off. Non-SVG
        /// images stay as cloned when scaling is off, when they belong to SkinLoadingBig (checked
        /// on the owner, or else the original info's owner), or when they have neither raw data nor
        /// a bitmap.
        /// </summary>
        static SkinImage CopySkinImageCore(SkinImage res, SkinImage image, float scaleFactor, bool allowScaleImage) {
            if(image.HasSvgImage) {
                res.SetImageProvider(null);
                res.SetImage((System.Drawing.Image)null, image.ImageName);
                res.SetRawData(null);
                if(!image.ImageSize.IsEmpty)
                    res.ImageSize = image.ImageSize.ScaleSize(false, !allowScaleImage ? ScaleUtils.Round(scaleFactor) : scaleFactor);
                return res;
            }
            if(!allowScaleImage)
                return res;
            if(image.OwnerInfo != null) {
                var ownerElement = image.OwnerInfo.OwnerElement;
                if(ownerElement == null && image.OwnerInfo.OriginalInfo != null)
                    ownerElement = image.OwnerInfo.OriginalInfo.OwnerElement;
                if(ownerElement != null && ownerElement.ElementName == CommonSkins.SkinLoadingBig)
                    return res;
            }
            res.SetImageProvider(null);
            if(!image.HasRawData && image.Image == null)
                return res;
            var images = image.GetImages();
            var copyImages = new System.Collections.Generic.List<System.Drawing.Image>();
            int width = 0;
            int height = 0;
            int partWidth = 0;
            int partHeight = 0;
            foreach(System.Drawing.Image img in images.Images) {
                // Sizes round half up: a 15-pixel part at 1.25 gives 18.75 + 0.5 = 19.25, which
                // truncates to 19.
                partWidth = (int)(img.Width * scaleFactor + 0.5f);
                partHeight = (int)(img.Height * scaleFactor + 0.5f);
                // Horizontal strips sum the part widths and take the last part's height; any other
                // layout sums the heights and takes the last part's width.
                if(image.Layout == SkinImageLayout.Horizontal) {
                    width += partWidth;
                    height = partHeight;
                }
                else {
                    width = partWidth;
                    height += partHeight;
                }
                copyImages.Add(ResizeImage(img, partWidth, partHeight));
            }
            System.Drawing.Image resultImage = image.Layout == SkinImageLayout.Horizontal ? new Bitmap(width, height) : new Bitmap(partWidth, height);
            SkinCounters.CreateBitmap++;
            SkinCounters.CreateBitmapMemSize += width * height * 4;
            ((Bitmap)resultImage).SetResolution(image.Image.HorizontalResolution, image.Image.VerticalResolution);
            using(Graphics g = Graphics.FromImage(resultImage)) {
                for(int i = 0; i < copyImages.Count; i++) {
                    // Every offset uses the last part's size, which matches the summed size when
                    // all parts are equal. Each resized part is disposed as soon as it is drawn.
                    Point location = image.Layout == SkinImageLayout.Vertical ? new Point(0, i * partHeight) : new Point(i * partWidth, 0);
                    g.DrawImage(copyImages[i], location);
                    SkinCounters.DrawBitmapCounter++;
                    copyImages[i].Dispose();
                    SkinCounters.DisposeBitmapCounter++;
                }
            }
            res.ImageSize = new System.Drawing.Size(width, height);
            res.ImagePartSizeCore = new System.Drawing.Size(partWidth, partHeight);
            res.SetImage(resultImage, string.Empty);
            return res;
        }        
        /// <summary>
        /// Returns null for null input. SVG images that may not be rescaled get their margins
        /// scaled by the rounded factor, in step with the ImageSize set in CopySkinImageCore; all
        /// other images use the exact factor.
        /// </summary>
        public static SkinImage CopySkinImage(SkinImage image, float scaleFactor, bool allowScaleImage) {
            if(image == null)
                return null;
            SkinImage res = (SkinImage)image.Clone();
            if(image.HasSvgImage && !allowScaleImage)
                res.SizingMargins = image.SizingMargins.Scale((float)ScaleUtils.Round(scaleFactor));
            else
                res.SizingMargins = image.SizingMargins.Scale(scaleFactor);
            CopySkinImageCore(res, image, scaleFactor, allowScaleImage);
            return res;
        }
        /// <summary>
        /// Unlike CopySkinImage, glyph margins always use the exact factor, even for SVG glyphs.
        /// </summary>
        public static SkinGlyph CopySkinGlyph(SkinGlyph glyph, float scaleFactor, bool allowScaleImage) {
            if(glyph == null)
                return null;
            SkinGlyph res = (SkinGlyph)glyph.Clone();
            res.SizingMargins = glyph.SizingMargins.Scale(scaleFactor);
            CopySkinImageCore(res, glyph, scaleFactor, allowScaleImage);
            return res;
        }
        /// <summary>
        /// The filter is chosen from whole percents: 1.0 or 2.0 gives NearestNeighbor, 0.75 gives
        /// HighQualityBilinear, and 1.5 gives HighQualityBicubic.
        /// </summary>
        static System.Drawing.Drawing2D.InterpolationMode GetImageInterpolationMode(float scaleFactor) {
            int percents = (int)Math.Round(scaleFactor * 100);
            if(percents % 100 == 0)
                return InterpolationMode.NearestNeighbor;
            if(percents < 100)
                return InterpolationMode.HighQualityBilinear;
            return InterpolationMode.HighQualityBicubic;
        }
        public static System.Drawing.Image ScaleImage(System.Drawing.Image logicalImage, float scaleFactor) {
            return ScaleImage(logicalImage, scaleFactor, GetImageInterpolationMode(scaleFactor));
        }
        /// <summary>
        /// Returns the same instance, not a copy, when scaling is disabled or the factor is exactly
        /// 1, so callers cannot assume they own a separate bitmap.
        /// </summary>
        public static System.Drawing.Image ScaleImage(System.Drawing.Image logicalImage, float scaleFactor, System.Drawing.Drawing2D.InterpolationMode interpolationMode) {
            if(!ScaleUtils.AllowScale || scaleFactor == 1) return logicalImage;
            Size newSize = logicalImage.Size.ScaleSize(false, scaleFactor);
            Bitmap resized = new Bitmap(newSize.Width, newSize.Height, logicalImage.PixelFormat);
            using(Graphics graphics = Graphics.FromImage(resized)) {
                graphics.InterpolationMode = interpolationMode;
                RectangleF srcRect = new RectangleF(0, 0, logicalImage.Size.Width, logicalImage.Size.Height);
                RectangleF dstRect = new RectangleF(0, 0, newSize.Width, newSize.Height);
                // The half-pixel shift of the source rectangle lines the sampling up with source
                // pixel centres, so the scaled image is not offset by half a pixel.
                srcRect.Offset(-0.5f, -0.5f);
                graphics.DrawImage(logicalImage, dstRect, srcRect, GraphicsUnit.Pixel);
            }
            return resized;
        }
    }
}
