/*
 * Public bitmap wrapper that forwards every operation to one IDXBitmap, either handed in or built
 * by DXDrawingEngine from a size, raw pixel data or a pixel format. The redraw constructor creates
 * an empty bitmap of the target size and paints another image into it through a graphics object.
 * Crop, Clone and Convert wrap the implementation's result in a fresh DXBitmap. RotateFlip and
 * SetResolution act on the wrapped implementation itself. Equality and hashing both defer to the
 * implementation object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DX = CYMENEX.Drawing;
using GDI = System.Drawing;

using CYMENEX.Drawing.Design;
using CYMENEX.Drawing.Internal;

namespace CYMENEX.Drawing {
    [DXDisplayName(typeof(ResFinder), "CYMENEX.Drawing.DXBitmap")]
    [TypeConverter(typeof(DXImageTypeConverter))]
    public class DXBitmap : DXImage {
        /// <summary>
        /// The single backing object. It is readonly, so a DXBitmap stays bound to one
        /// implementation for its lifetime, and every member below reads or calls it.
        /// </summary>
        readonly IDXBitmap implementation;

        internal DXPixelFormat PixelFormat { get { return implementation.PixelFormat; } }
        internal DXPalette Palette { get { return implementation.Palette; } }
        internal bool CanGetPixels { get { return implementation.CanGetPixels; } }
        internal protected override IDXImage Implementation { get { return implementation; } }

        /// <summary>
        /// Wraps the given implementation as is, so wrappers built around the same object share any
        /// RotateFlip or SetResolution applied through either of them.
        /// </summary>
        internal DXBitmap(IDXBitmap implementation) {
            this.implementation = implementation;
        }
        internal DXBitmap(int width, int height, int stride, GDI.Imaging.PixelFormat pixelFormat, Color[] imagePalette, byte[] bitmapData, int offset) {
            implementation = DXDrawingEngine.CreateBitmap(width, height, stride, pixelFormat, imagePalette, bitmapData, offset);
        }
        internal DXBitmap(int width, int height, int stride, DXPixelFormat pixelFormat, DXPalette palette, byte[] data, int offset) {
            implementation = DXDrawingEngine.CreateBitmap(width, height, stride, pixelFormat, palette, data, offset);
        }
        /// <summary>
        /// Uses the original's own size, so the result is a same-size redraw rather than a rescale.
        /// </summary>
        internal DXBitmap(DXImage original, Action<IDXGraphics> customization = null) : this(original, original.Width, original.Height, customization) {
        }
        /// <summary>
        /// Chaining to this(width, height) sets the implementation before CreateGraphics is called.
        /// Customization runs before Clear and DrawImage, so its settings affect the drawing. The
        /// original is stretched to the full target rectangle: a 100x50 image with width 200 and
        /// height 100 is drawn at double scale. The finally block disposes the graphics even if
        /// customization or drawing throws.
        /// </summary>
        internal DXBitmap(DXImage original, int width, int height, Action<IDXGraphics> customization = null) : this(width, height) {
            IDXGraphics dxGraphics = null;
            try {
                dxGraphics = Implementation.CreateGraphics();
                if(customization != null)
                    customization(dxGraphics);
                dxGraphics.Clear(Color.Transparent);
                dxGraphics.DrawImage(original, new RectangleF(0, 0, width, height));
            } finally {
                if(dxGraphics != null)
                    dxGraphics.Dispose();
            }
        }
        internal DXBitmap(int width, int height, DXPixelFormat pixelFormat) {
            implementation = DXDrawingEngine.CreateBitmap(width, height, pixelFormat);
        }

        public DXBitmap(int width, int height) {
            implementation = DXDrawingEngine.CreateBitmap(width, height);
        }
        public DXBitmap Crop(Rectangle rectangle) {
            return new DXBitmap(implementation.Crop(rectangle));
        }
        public DXBitmap Crop(RectangleF rectangle) {
            return new DXBitmap(implementation.Crop(rectangle));
        }
        public Color GetPixel(int x, int y) {
            return implementation.GetPixel(x, y);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetResolution(float horizontalResolution, float verticalResolution) {
            implementation.SetResolution(horizontalResolution, verticalResolution);
        }

        /// <summary>
        /// Goes through CloneBitmap, so the returned object is always a DXBitmap over a cloned
        /// implementation, though it is typed as DXImage.
        /// </summary>
        public override DXImage Clone() {
            return CloneBitmap();
        }

        /// <summary>
        /// Routes through Equals(object), so the typed and untyped overloads apply one rule.
        /// </summary>
        public bool Equals(DXBitmap other) { return Equals((object)other); }
        public override int GetHashCode() { return implementation.GetHashCode(); }
        /// <summary>
        /// A null or non-bitmap argument yields false; otherwise the result is whatever the two
        /// implementations' Equals returns, which pairs with GetHashCode using the same object.
        /// </summary>
        public override bool Equals(object obj) {
            DXBitmap other = obj as DXBitmap;
            return other != null && implementation.Equals(other.implementation);
        }

        public override void RotateFlip(DXRotateFlipType rotateFlipType) {
            implementation.RotateFlip(rotateFlipType);
        }

        internal DXBitmap CloneBitmap() {
            return new DXBitmap(implementation.Clone());
        }
        /// <summary>
        /// Locks the whole bitmap, from Point.Empty across Size, in the bitmap's current pixel
        /// format, and is read-only unless told otherwise.
        /// </summary>
        internal IDXBitmapData GetBitmapData(DXImageLockMode lockMode = DXImageLockMode.ReadOnly) {
            return GetBitmapData(new Rectangle(Point.Empty, Size), lockMode, PixelFormat);
        }
        internal IDXBitmapData GetBitmapData(Rectangle rect, DXImageLockMode lockMode, DXPixelFormat format) {
            return implementation.GetBitmapData(rect, lockMode, format);
        }
        internal DXBitmap Convert(DXPixelFormat pixelFormat) {
            return new DXBitmap(implementation.Convert(pixelFormat));
        }
        internal void ConvertToJpeg(Stream stream, long jpegQuality) {
            implementation.ConvertToJpeg(stream, jpegQuality);
        }
    }
}
