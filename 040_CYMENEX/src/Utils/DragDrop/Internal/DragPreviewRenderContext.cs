/*
 * Renders a drag preview into a bitmap. Allocate sizes the bitmap to the content plus a border on
 * each side, draws the translucent frame, and hands back a GraphicsCache over a buffer that covers
 * the inner area, offset by the border so content drawn at the origin lands inside the frame.
 * Callers then Clear and draw legends, and finally call Render. Render flushes the buffer into the
 * bitmap, optionally fades the bottom strip through an alpha mask, releases the drawing objects
 * and returns the bitmap. Before Allocate, Render returns null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Helpers;

namespace CYMENEX.Utils.DragDrop.Internal {
    public class DragPreviewRenderContext : IDisposable {
        Rectangle boundsCore;
        Graphics gCore;
        XtraBufferedGraphics bgCore;
        GraphicsCache cacheCore;
        /// <summary>
        /// Minimum legend size; text smaller than this still gets a legend of at least 100x18
        /// before padding.
        /// </summary>
        readonly Size LegendSize = new Size(100, 18); 

        Bitmap imageCore;
        
        /// <summary>
        /// Border thickness per side, made empty by the constructor when drawBorder is false.
        /// </summary>
        readonly Size borderSize = new Size(2, 2);
        /// <summary>
        /// Black at alpha 125. It paints the frame and also darkens the legend background.
        /// </summary>
        SolidBrush borderBrush = new SolidBrush(Color.FromArgb(125, Color.Black));
        SolidBrush textBrush = new SolidBrush(Color.White);
        bool isDisposing;
        public DragPreviewRenderContext() : this(true) { }
        public DragPreviewRenderContext(bool drawBorder) {
            if(!drawBorder)
                borderSize = Size.Empty;
        }
        public GraphicsCache Allocate(Size size) {
            // For example, content of 200x50 with the default border gives a 204x54 bitmap.
            this.boundsCore = CalcBounds(size);
            imageCore = new Bitmap(boundsCore.Width, boundsCore.Height);
            gCore = Graphics.FromImage(imageCore);
            DrawBorder(gCore);
            // The buffer covers the bounds shrunk by the border, for example (2,2,200,50) for a
            // 204x54 bitmap.
            bgCore = XtraBufferedGraphicsManager.Current.Allocate(gCore, GetClientBounds(boundsCore));
            bgCore.Graphics.TranslateTransform(borderSize.Width, borderSize.Height);
            cacheCore = new GraphicsCache(bgCore.Graphics);
            return cacheCore;
        }
        public void Clear(Color color) {
            if(bgCore == null) return;
            using(SolidBrush brush = new SolidBrush(color)) {
                bgCore.Graphics.FillRectangle(brush, boundsCore);
            }
        }
        public Size CalcLegendMinSize(GraphicsCache cache, string text) {
            if(cache == null || String.IsNullOrEmpty(text)) return Size.Empty;
            SizeF size = cache.CalcTextSize(text, AppearanceObject.DefaultFont);
            // The text size is raised to at least LegendSize and then padded. Text of 80x15 gives
            // 110x23, and text of 130.6x20 gives 140x25 after truncation.
            int width = size.Width > this.LegendSize.Width ? (int)size.Width : this.LegendSize.Width;
            int height = size.Height > this.LegendSize.Height ? (int)size.Height : this.LegendSize.Height;
            return new Size(width + 10, height + 5);
        }
        public Size CalcLegendMinSize(GraphicsCache cache, int count) {
            // The count is formatted into the localized "items selected" string, so the size
            // matches what DrawLegend(bounds, backColor, count) draws.
            return CalcLegendMinSize(cache, String.Format(DragDropLocalizer.Active.GetLocalizedString(DragDropLocalizerStringId.ItemsSelected), count));
        }
        public void DrawLegend(Rectangle bounds, Color backColor, int count) {
            DrawLegend(bounds, backColor, String.Format(DragDropLocalizer.Active.GetLocalizedString(DragDropLocalizerStringId.ItemsSelected), count)); 
        }
        public void DrawLegend(Rectangle bounds, Color backColor, string text) {
            if(cacheCore == null || bounds.IsEmpty) return;
            using(SolidBrush backBrush = new SolidBrush(backColor)) {
                cacheCore.FillRectangle(backBrush, bounds);
            }
            // Overlays the half-transparent black on the requested back color, so the legend
            // always looks darker than backColor.
            cacheCore.FillRectangle(borderBrush, bounds);
            using(StringFormat stringFormat = new StringFormat(TextOptions.DefaultStringFormat)) {
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                cacheCore.DrawString(text, AppearanceObject.DefaultFont, textBrush, bounds, stringFormat);
            }
            
        }
        public Image Render(int maskHeight = 0) {
            if(gCore == null) return null;
            // Undoes the border offset applied in Allocate before the buffer is flushed to the
            // bitmap.
            bgCore.Graphics.TranslateTransform(-borderSize.Width, -borderSize.Height);
            bgCore.Render();
            if(maskHeight > 0) ApplyMask(maskHeight);
            Release();
            return imageCore;
        }
        void DrawBorder(Graphics g) {
            // The pen is twice the border width and is centred on the edge of the bitmap bounds,
            // so about half of it falls outside and a band of border width stays visible.
            Pen pen = new Pen(borderBrush, borderSize.Width * 2);
            try {
                g.DrawRectangle(pen, boundsCore);
            } finally {
                if(pen != null) ((IDisposable)pen).Dispose();
            }
        }
        void Release() {
            DisposeHelper.Dispose(ref cacheCore);
            DisposeHelper.Dispose(ref bgCore);
            DisposeHelper.Dispose(ref gCore);
        }
        Rectangle GetClientBounds(Rectangle bounds) {
            return Rectangle.Inflate(bounds, -borderSize.Width, -borderSize.Height);
        }
        Rectangle CalcBounds(Size size) {
            return new Rectangle(0, 0, size.Width + 2 * borderSize.Width, size.Height + 2 * borderSize.Height);
        }
        /// <summary>
        /// Takes the bottom strip of the bitmap. For bounds 204x54 and height 20, the strip is Y=34
        /// with a height of 20.
        /// </summary>
        Rectangle CalcMaskBounds(int height) {
            Rectangle maskBounds = boundsCore;
            maskBounds.Y = maskBounds.Bottom - height;
            maskBounds.Height = height;
            return maskBounds;
        }
        [SecuritySafeCritical]
        void ApplyMask(int height) {
            if(imageCore == null) return;
            using(Bitmap maskBitmap = ResourceImageHelperCore.CreateBitmapFromResources("CYMENEX.Utils.Images.dragMask.png", typeof(DragPreviewRenderContext).Assembly)) {
                Rectangle bitmapBounds = CalcMaskBounds(height);
                using(Bitmap bitmap = new Bitmap(bitmapBounds.Width, bitmapBounds.Height)) {
                    using(Graphics bitmapGraphics = Graphics.FromImage(bitmap)) {
                        // The mask image is drawn to fill the strip with a 2-pixel Padding passed
                        // to PaintHelper.DrawImage.
                        PaintHelper.DrawImage(bitmapGraphics, maskBitmap, new Rectangle(Point.Empty, bitmap.Size), new Padding(2));
                    }
                    BitmapData bitmapData = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, bitmap.PixelFormat);
                    int bitmapSize = bitmapData.Stride * bitmapData.Height;
                    byte[] bitmapBytes = new byte[bitmapSize];
                    Marshal.Copy(bitmapData.Scan0, bitmapBytes, 0, bitmapSize);

                    BitmapData mosaicData = imageCore.LockBits(bitmapBounds, ImageLockMode.ReadWrite, imageCore.PixelFormat);
                    int mosaicSize = mosaicData.Stride * mosaicData.Height;
                    byte[] mosaicBytes = new byte[mosaicSize];
                    Marshal.Copy(mosaicData.Scan0, mosaicBytes, 0, mosaicSize);
                    // Both bitmaps come from new Bitmap(width, height), which is 32bpp ARGB stored
                    // as B,G,R,A. Every fourth byte (indices 3, 7, 11 and so on) is therefore an
                    // alpha byte, and equal widths give both buffers the same stride.
                    for(int k = 0; k < mosaicSize; k++) {
                        if((k + 1) % 4 == 0) {
                            if(mosaicBytes[k] > bitmapBytes[k]) mosaicBytes[k] = bitmapBytes[k];
                        }
                    }
                    bitmap.UnlockBits(bitmapData);
                    // The edited bytes are written back while imageCore is still locked, and the
                    // unlock then commits them to the bitmap.
                    Marshal.Copy(mosaicBytes, 0, mosaicData.Scan0, mosaicSize);
                    imageCore.UnlockBits(mosaicData);
                }
            }
        }

        /// <summary>
        /// Runs once. The bitmap itself is not disposed, only forgotten, because the caller of
        /// Render holds it.
        /// </summary>
        void IDisposable.Dispose() {
            if(isDisposing) return;
            isDisposing = true;
            Release();
            imageCore = null;
            DisposeHelper.Dispose(ref textBrush);
            DisposeHelper.Dispose(ref borderBrush);
        }

    }
}
