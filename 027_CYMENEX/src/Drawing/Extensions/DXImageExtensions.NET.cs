/*
 * Helps the drawing layer work with images, graphics and printer paper sizes. A DXImage can be
 * turned into a System.Drawing Image, either by unwrapping a GDI+ backed image or by saving and
 * reloading it through a memory stream. The TryDraw methods render EMF metafiles through an EMF
 * player and SVG images through an SvgBitmap onto an IDXGraphics. They return false when the image
 * is not of that kind, which lets the caller fall back to another drawing path. Printer paper-size
 * collections are converted into lists of DXPaperSize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Printing;
using CYMENEX.Utils;
using CYMENEX.Utils.Svg;
using CYMENEX.Drawing.GdiPlus.Internal;
using System.Linq;
using CYMENEX.Emf;

namespace CYMENEX.Drawing.Extensions {
    public static class DXImageExtensions {
        public static Image ConvertToGdiPlusImage(this DXImage image) {
            if(image == null)
                return null;

            // A GDI+ backed image is unwrapped directly. Any other implementation has to be
            // round-tripped through a stream in its own format.
            GdiPlusImage gdiPlusImage = image.Implementation as GdiPlusImage;
            if(gdiPlusImage != null)
                return gdiPlusImage.Unwrap(true);

            // Image.FromStream needs its stream to stay open for as long as the image is used, so
            // the stream is not disposed here.
            MemoryStream memoryStream = new MemoryStream();
            image.Save(memoryStream, image.ImageFormat);
            // Save leaves the position at the end of the data, so the stream is rewound before it
            // is read back.
            memoryStream.Seek(0, SeekOrigin.Begin);
            // The arguments turn on embedded color management and skip the validation of the image
            // data.
            return Image.FromStream(memoryStream, true, false);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static object GetNativeImage(this DXImage image) {
            // Returns null when either the image or its implementation is null.
            return image?.Implementation?.NativeImage;
        }
    }

    public static class DXGraphicsExtensions {
        /// <summary>
        /// The destination size is the image size in the graphics' current page units, placed at x,
        /// y. The metafile header bounds serve as the source, so the whole metafile is drawn.
        /// </summary>
        public static bool TryDrawAsEmfMetafile(this IDXGraphics graphics, DXImage image, int x, int y) {
            DXMetafile metafile = image as DXMetafile;
            if(DXImageHelper.IsEmfMetafile(metafile)) {
                var graphicsMap = GdiPlusTransformEmulation.FromGraphics(graphics);
                SizeF imageSize = graphicsMap.GetImageSizeInPageUnits(image);
                RectangleF dstRect = new RectangleF(x, y, imageSize.Width, imageSize.Height);
                DrawEmfMetafile(graphics, (EmfMetafileModel)metafile.NativeImage, dstRect, metafile.Header.Bounds);
                return true;
            }
            return false;
        }
        public static bool TryDrawAsEmfMetafile(this IDXGraphics graphics, DXImage image, RectangleF dstRect) {
            DXMetafile metafile = image as DXMetafile;
            if(DXImageHelper.IsEmfMetafile(metafile)) {
                DrawEmfMetafile(graphics, (EmfMetafileModel)metafile.NativeImage, dstRect, metafile.Header.Bounds);
                return true;
            }
            return false;
        }
        public static bool TryDrawAsEmfMetafile(this IDXGraphics graphics, DXImage image, RectangleF dstRect, RectangleF srcRect) {
            DXMetafile metafile = image as DXMetafile;
            if(DXImageHelper.IsEmfMetafile(metafile)) {
                DrawEmfMetafile(graphics, (EmfMetafileModel)metafile.NativeImage, dstRect, srcRect);
                return true;
            }
            return false;
        }
        public static bool TryDrawAsEmfMetafile(this IDXGraphics graphics, DXImage image, RectangleF dstRect, RectangleF srcRect, DXImageAttributes imageAttr) {
            DXMetafile metafile = image as DXMetafile;
            if(DXImageHelper.IsEmfMetafile(metafile)) {
                DrawEmfMetafile(graphics, (EmfMetafileModel)metafile.NativeImage, dstRect, srcRect);
                return true;
            }
            return false;
        }
        static void DrawEmfMetafile(IDXGraphics graphics, EmfMetafileModel metafileModel, RectangleF dstRect, RectangleF srcRect) {
            // A new player is built for each call and replays the model, mapping srcRect onto
            // dstRect.
            EmfMetafileGraphicsPlayer emfPlayer = new EmfMetafileGraphicsPlayer(graphics, null);
            emfPlayer.Play(metafileModel, srcRect, dstRect);
        }
        public static bool TryDrawSvgImage(this IDXGraphics graphics, DXImage image, int x, int y) {
            // The destination is the image's own Width and Height at x, y, passed as a Rectangle
            // that widens to RectangleF.
            return TryDrawSvgImage(graphics, image, new Rectangle(x, y, image.Width, image.Height));
        }
        public static bool TryDrawSvgImage(this IDXGraphics graphics, DXImage image, RectangleF dstRect) {
            DXSvgImage svgImage = image as DXSvgImage;
            if(svgImage != null) {
                // The source rectangle covers the whole image, from the origin to its Size.
                DrawSvgImage(graphics, (SvgImage)svgImage.NativeImage, dstRect, new RectangleF(PointF.Empty, image.Size), null);
                return true;
            }
            return false;
        }
        public static bool TryDrawSvgImage(this IDXGraphics graphics, DXImage image, RectangleF dstRect, RectangleF srcRect) {
            DXSvgImage svgImage = image as DXSvgImage;
            if(svgImage != null) {
                DrawSvgImage(graphics, (SvgImage)svgImage.NativeImage, dstRect, srcRect, null);
                return true;
            }
            return false;
        }
        public static bool TryDrawSvgImage(this IDXGraphics graphics, DXImage image, RectangleF dstRect, RectangleF srcRect, DXImageAttributes imageAtt) {
            DXSvgImage svgImage = image as DXSvgImage;
            if(svgImage != null) {
                DrawSvgImage(graphics, (SvgImage)svgImage.NativeImage, dstRect, srcRect, imageAtt);
                return true;
            }
            return false;
        }
        static void DrawSvgImage(IDXGraphics graphics, SvgImage svgImage, RectangleF dstRect, RectangleF srcRect, DXImageAttributes imageAtt = null) {
            // The saved state is restored in the finally block, so the pixel offset, transform and
            // clip set below do not outlast the call, even when drawing throws.
            object oldState = graphics.Save();
            try {
                graphics.PixelOffsetMode = DXPixelOffsetMode.Half;
                // The warp matrix maps srcRect coordinates onto dstRect. Because it is prepended,
                // it acts on the image's coordinates before the transform the graphics already
                // had.
                DXMatrix mat = DXMatrix.CreateWarpMatrix(srcRect, dstRect);
                graphics.MultiplyTransform(mat, DXMatrixOrder.Prepend);
                // The clip is set after the transform, so srcRect is read in image coordinates and
                // anything drawn outside the source region is cut off.
                graphics.SetClip(srcRect, DXClipCombineMode.Intersect);
                if(imageAtt != null) {
                    // The check runs only in debug builds. In release builds a wrap mode is simply
                    // not applied.
                    System.Diagnostics.Debug.Assert(!imageAtt.WrapMode.HasValue/*WrapMode is not supported*/, "WrapMode not supported and ignored");
                    // The color matrix and remap table are applied by wrapping the graphics, and
                    // the wrapper is disposed as soon as the image is drawn.
                    using(DXModifiedGraphics modifiedGraphics = new DXModifiedGraphics(graphics, new DXGraphicsColorModifier(imageAtt.ColorMatrix, imageAtt.RemapTable))) {
                        DrawSvgImageCore(modifiedGraphics, svgImage);
                    }
                }
                else {
                    DrawSvgImageCore(graphics, svgImage);
                }
            }
            finally {
                graphics.Restore(oldState);
            }
        }
        static void DrawSvgImageCore(IDXGraphics graphics, SvgImage svgImage) {
            SvgBitmap svgBitmap = SvgBitmap.Create(svgImage);
            // Locking on the SvgImage lets only one thread at a time render the same SVG image.
            lock(svgImage) {
                svgBitmap.RenderToDXGraphics(graphics, null, 1, DefaultBoolean.Default);
            }
        }
    }

    internal static class PaperSizeCollectionExtensions {
        public static ICollection<DXPaperSize> ToDXPaperSizeCollection(this PrinterSettings.PaperSizeCollection paperSizeCollection) {
            // Each PaperSize is converted in turn, and ToList builds the result at once in the
            // collection's order.
            return paperSizeCollection.Cast<PaperSize>().Select(paperSize => SystemDrawingConverter.CreateDXPaperSize(paperSize)).ToList();
        }
    }
}
