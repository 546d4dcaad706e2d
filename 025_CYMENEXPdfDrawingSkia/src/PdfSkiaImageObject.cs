/*
 * Graphics object that draws a PDF image into the unit square placed by the current transformation
 * matrix. Render composes a vertical flip, the graphics state's matrix and the device matrix to
 * find the image's size in device pixels. It then chooses interpolation and fetches a bitmap of
 * that size from the image cache. Single-row or single-column bitmaps under a scale-and-translate
 * transform are drawn into a pixel-snapped device rectangle; other bitmaps are drawn into the unit
 * square under the transform. On a cache miss, only the part inside the device clip is decoded and
 * drawn.
 */
namespace CYMENEX.Pdf.Drawing.Skia
{
    using System;
    using System.Drawing;
    using CYMENEX.Pdf.Native;
    using SkiaSharp;

    internal class PdfSkiaImageObject : GraphicsObject
    {
        private readonly PdfImage image;
        private readonly SKPaint paint;

        public override float Alpha => 1.0f;

        //-----------------------------------------------------------------------
        #region PdfSkiaImageObject Members
        public PdfSkiaImageObject(PdfImage image, PdfGraphicsState graphicsState)
            : base(ImageRectangle, graphicsState)
        {
            this.image = image;
            this.paint = new SKPaint();
            // Non-mask images get the constant non-stroking alpha as a colour-matrix effect; masks
            // are drawn without it.
            if (!image.IsMask)
                this.paint.SetAlphaMatrixEffect((float)graphicsState.NonStrokingAlphaConstant);
        }

        /// <summary>
        /// Rounds up, so a distance of 2.1 gives 3 pixels.
        /// </summary>
        private static int CalcDistance(PdfPoint start, PdfPoint end)
        {
            return (int)Math.Ceiling(PdfPoint.Distance(start, end));
        }

        /// <summary>
        /// The image's own flag forces interpolation. Otherwise interpolation is used unless both
        /// axes are enlarged at least threefold. For example, a 100x100 image drawn at 250x400
        /// interpolates (2.5 &lt; 3), while at 300x400 it does not. A soft mask's larger dimensions
        /// count as well.
        /// </summary>
        private static bool ShouldInterpolate(PdfImage image, Size requestedSize)
        {
            if (image.Interpolate)
                return true;
            const double minRatio = 3.0;
            var imageWidth = (double)image.Width;
            var imageHeight = (double)image.Height;
            if (image.SMask != null)
            {
                imageWidth = Math.Max(imageWidth, image.SMask.Width);
                imageHeight = Math.Max(imageHeight, image.SMask.Height);
            }

            return requestedSize.Width / imageWidth < minRatio ||
                   requestedSize.Height / imageHeight < minRatio;
        }

        #endregion

        //-----------------------------------------------------------------------
        #region GraphicsObject Members

        public override void Render(SKCanvas canvas, PdfSkiaInterpreter interpreter)
        {
            // The flip maps (x, y) to (x, 1 − y) before the graphics-state and device matrices are
            // applied.
            var transform = PdfTransformationMatrix.Multiply(imageSpaceInversionMatrix,
                PdfTransformationMatrix.Multiply(this.GraphicsState.TransformationMatrix, interpreter.DeviceTransformationMatrix));
            var origin = transform.Transform(new PdfPoint(0, 0));
            // The device lengths of the unit x and y edges give the pixel size, which also
            // accounts for rotation and skew.
            var requestedSize = new Size(CalcDistance(origin, transform.Transform((new PdfPoint(1, 0)))),
                                         CalcDistance(origin, transform.Transform(new PdfPoint(0, 1))));

            bool interpolate = ShouldInterpolate(this.image, requestedSize);

            var parameters = new PdfImageParameters(requestedSize.Width, requestedSize.Height, interpolate);
            this.paint.FilterQuality = interpolate ? SKFilterQuality.High : SKFilterQuality.None;

            using (var imgCacheItem = interpreter.ImageCache.GetImage(this.image, parameters))
            {
                if (imgCacheItem != null)
                {
                    // A one-pixel-wide or one-pixel-high bitmap is drawn with the identity matrix.
                    // Its device rectangle is expanded outward to whole pixels, with floor for the
                    // left and bottom and ceiling for the right and top.
                    if (transform.IsOnlyScaleAndTranslate &&
                        (imgCacheItem.Data.Width == 1 || imgCacheItem.Data.Height == 1))
                    {
                        var bbox = transform.TransformBoundingBox(new PdfRectangle(0, 0, 1, 1));
                        var skBounds = new SKRect((float)Math.Floor(bbox.Left), (float)Math.Floor(bbox.Bottom),
                            (float)Math.Ceiling(bbox.Right), (float)Math.Ceiling(bbox.Top));
                        
                        canvas.SetMatrix(SKMatrix.Identity);
                        canvas.DrawBitmap(imgCacheItem.Data, skBounds, this.paint);
                    }
                    else
                    {
                        interpreter.SetMatrix(transform);
                        canvas.DrawBitmap(imgCacheItem.Data, new SKRect(0, 0, 1, 1), this.paint);
                    }
                }
                else
                {
                    // With no cached bitmap, the device bounds are intersected with the device
                    // clip; nothing is drawn when they do not overlap.
                    var bbox = transform.TransformBoundingBox(new PdfRectangle(0, 0, 1, 1));
                    var clipBounds = canvas.DeviceClipBounds;
                    var clipRect = new PdfRectangle(clipBounds.Left, clipBounds.Top,
                        clipBounds.Right, clipBounds.Bottom);

                    var intersect = PdfRectangle.Intersect(clipRect, bbox);

                    if (intersect != null)
                    {
                        // The visible region is mapped back to unit image space, and only that
                        // part is decoded. It is drawn at the same place in the unit square and
                        // disposed afterwards.
                        var invTransform = PdfTransformationMatrix.Invert(transform);

                        var croppedImageBounds = invTransform.TransformBoundingBox(intersect);
                        using (var bitmap = interpreter.ImageCache.GetCroppedImage(this.image, parameters, croppedImageBounds))
                        {
                            interpreter.SetMatrix(transform);
                            canvas.DrawBitmap(bitmap, croppedImageBounds.ToSKRect(), this.paint);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Base disposal runs before the paint is released.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.paint.Dispose();
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Maps (x, y) to (x, 1 − y), so the first image row appears at the top of the unit square.
        /// </summary>
        static readonly PdfTransformationMatrix imageSpaceInversionMatrix = new PdfTransformationMatrix(1, 0, 0, -1, 0, 1);

        /// <summary>
        /// The unit square that is passed to the base as the bounding box.
        /// </summary>
        public static PdfRectangle ImageRectangle { get; } = new PdfRectangle(0, 0, 1, 1);

        #endregion
    }
}
