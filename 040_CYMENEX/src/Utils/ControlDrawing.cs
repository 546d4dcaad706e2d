/*
 * Low-level drawing helpers for controls, plus a saver for Graphics settings. ControlDrawingHelper
 * suspends and resumes window painting with WM_SETREDRAW, and copies DirectX-rendered content to
 * windows before locking them. It also draws bitmaps onto a device context with GDI BitBlt or
 * constant-alpha AlphaBlend, and captures a control into a new bitmap. GraphicsOptimizer saves
 * five rendering settings of a Graphics, switches them to fast modes and later puts them back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security;
using System.Windows.Forms;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.Utils {
    public static class ControlDrawingHelper {
        /// <summary>
        /// WM_SETREDRAW with 0 stops a window from redrawing and 1 allows it again; resuming does
        /// not repaint by itself.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;
        private const byte AC_SRC_OVER = 0x00;
        private const int SRCCOPY = 0x00CC0020;
        [SecuritySafeCritical]
        public static void LockDrawing(IntPtr handle) {
            NativeMethods.SendMessage(handle, WM_SETREDRAW, 0, IntPtr.Zero);
        }
        [SecuritySafeCritical]
        public static void UnlockDrawing(IntPtr handle) {
            NativeMethods.SendMessage(handle, WM_SETREDRAW, 1, IntPtr.Zero);
        }
        /// <summary>
        /// Both Control overloads do nothing for null or for a control without a window handle, so
        /// they never force handle creation.
        /// </summary>
        public static void UnlockDrawing(Control ctrl) {
            if(ctrl == null || !ctrl.IsHandleCreated)
                return;
            UnlockDrawing(ctrl.Handle);
        }
        public static void LockDrawing(Control ctrl) {
            if(ctrl == null || !ctrl.IsHandleCreated)
                return;
            // DirectX content of the control and all its descendants is copied to their windows
            // before redraw is suspended.
            CopyDirectXControlsContentToGraphics(ctrl);
            LockDrawing(ctrl.Handle);
        }
        static void CopyDirectXControlsContentToGraphics(Control ctrl) {
            CopyDirectXControlContentToGraphics(ctrl);
            for(int i = 0; i < ctrl.Controls.Count; i++)
                CopyDirectXControlsContentToGraphics(ctrl.Controls[i]);
        }
        /// <summary>
        /// Skips controls with no handle, no DirectX client, or a provider that is missing or
        /// disabled.
        /// </summary>
        static void CopyDirectXControlContentToGraphics(Control ctrl) {
            if(!ctrl.IsHandleCreated)
                return;
            var client = DirectXProvider.GetDirectXClient(ctrl);
            if(client == null || client.DirectXProvider == null || !client.DirectXProvider.Enabled)
                return;
            var paint = client.DirectXProvider.DirectXPaint;
            paint?.CopyToDC(ctrl.Handle, new Rectangle(Point.Empty, ctrl.Size));
        }
        /// <summary>
        /// Selects a GDI copy of the bitmap into a memory DC and blends it onto hDC with one
        /// constant alpha for the whole image, stretching source to dest if their sizes differ.
        /// image must be a Bitmap, or the cast throws.
        /// </summary>
        public static void DrawImageAlphaBlend(IntPtr hDC, Image image, Rectangle dest, Rectangle source, byte opacity) {
            var destDC = NativeMethods.CreateCompatibleDC(hDC);
            var oldBmp = IntPtr.Zero;
            // GetHbitmap creates a new GDI bitmap, which this method deletes in finally.
            var sourceBmp = ((Bitmap)image).GetHbitmap();
            try {
                oldBmp = NativeMethods.SelectObject(destDC, sourceBmp);
                NativeMethods.BLENDFUNCTION blend = new NativeMethods.BLENDFUNCTION() {
                    SourceConstantAlpha = opacity,
                    BlendOp = AC_SRC_OVER
                };
                NativeMethods.AlphaBlend(hDC, dest.X, dest.Y, dest.Width, dest.Height, destDC, source.X, source.Y, source.Width, source.Height, blend);
            }
            finally {
                // The original bitmap is selected back before DeleteObject, because GDI will not
                // delete a bitmap that is still selected into a DC.
                NativeMethods.SelectObject(destDC, oldBmp);
                NativeMethods.DeleteObject(sourceBmp);
                NativeMethods.DeleteDC(destDC);
            }
        }
        public static void DrawImageBitBlt(IntPtr hDC, Image image, Rectangle dest, Rectangle source) {
            var destDC = NativeMethods.CreateCompatibleDC(hDC);
            var oldBmp = IntPtr.Zero;
            var sourceBmp = ((Bitmap)image).GetHbitmap();
            try {
                oldBmp = NativeMethods.SelectObject(destDC, sourceBmp);
                // Copies a dest-sized block starting at the source origin; the source width and
                // height are not used.
                NativeMethods.BitBlt(hDC, dest.X, dest.Y, dest.Width, dest.Height, destDC, source.X, source.Y, SRCCOPY);
            }
            finally {
                NativeMethods.SelectObject(destDC, oldBmp);
                NativeMethods.DeleteObject(sourceBmp);
                NativeMethods.DeleteDC(destDC);
            }
        }
        /// <summary>
        /// Returns null for a null or zero-sized control; otherwise the caller owns the returned
        /// bitmap and must dispose it.
        /// </summary>
        public static Bitmap DrawControlToBitmap(Control ctrl) {
            if(ctrl == null || ctrl.Width <= 0 || ctrl.Height <= 0)
                return null;
            var retVal = new Bitmap(ctrl.Width, ctrl.Height);
            using(Graphics g = Graphics.FromImage(retVal)) {
                ScreenCaptureHelper.PrintRecursiveControl(ctrl, g, false);
            }
            return retVal;
        }
    }
    /// <summary>
    /// Holds the saved settings of one Graphics at a time. Call OptimizeGraphics and then
    /// RestoreGraphicsParams on the same Graphics, without nesting, or the saved values are
    /// overwritten.
    /// </summary>
    public class GraphicsOptimizer {
        InterpolationMode interpolationMode;
        SmoothingMode smoothingMode;
        PixelOffsetMode pixelOffsetMode;
        CompositingQuality compositingQuality;
        System.Drawing.Text.TextRenderingHint textRenderingHint;
        public void OptimizeGraphics(Graphics g) {
            interpolationMode = g.InterpolationMode;
            smoothingMode = g.SmoothingMode;
            pixelOffsetMode = g.PixelOffsetMode;
            compositingQuality = g.CompositingQuality;
            textRenderingHint = g.TextRenderingHint;
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.SmoothingMode = SmoothingMode.HighSpeed;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            g.CompositingQuality = CompositingQuality.HighSpeed;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;
        }
        public void RestoreGraphicsParams(Graphics g) {
            g.InterpolationMode = interpolationMode;
            g.SmoothingMode = smoothingMode;
            g.PixelOffsetMode = pixelOffsetMode;
            g.CompositingQuality = compositingQuality;
            g.TextRenderingHint = textRenderingHint;
        }
    }
}
