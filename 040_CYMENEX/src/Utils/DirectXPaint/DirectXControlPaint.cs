/*
 * Draws check boxes and radio buttons onto a DirectXPaint surface by rendering the native Win32
 * frame-control glyph into a GDI+ bitmap and passing that bitmap to DrawImageCore. Standard states
 * use a new bitmap on every call. Flat check boxes are filled and outlined directly, and their
 * check mark is a per-thread cached bitmap recoloured through a colour matrix.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.Utils.DirectXPaint
{
    public class DirectXControlPaint
    {
        /// <summary>
        /// Win32 DrawFrameControl type and state values. The ButtonState flags OR-ed onto them have
        /// the same numeric values as the native DFCS state flags, so they pass straight through.
        /// </summary>
        const int DFC_MENU = 2;
        const int DFC_BUTTON = 4;
        const int DFCS_MENUCHECK = 1;
        const int DFCS_BUTTONCHECK = 0;
        const int DFCS_BUTTONRADIO = 4;

        /// <summary>
        /// The check-mark glyph is kept per thread and reused while the requested size stays the
        /// same. A size change disposes it and renders a new one.
        /// </summary>
        [ThreadStatic]
        static Bitmap checkImage;
        public static void DrawRadioButton(DirectXPaint paint, Rectangle r, ButtonState state)
        {
            DrawSimpleCheckBox(paint, r, DFC_BUTTON, DFCS_BUTTONRADIO | (int)state);
        }

        public static void DrawCheckBox(DirectXPaint paint, Rectangle r, ButtonState state)
        {
            if ((state & ButtonState.Flat) == ButtonState.Flat) DrawFlatCheckBox(paint, r, state); else DrawSimpleCheckBox(paint, r, DFC_BUTTON, DFCS_BUTTONCHECK | (int)state);
        }

        private static void DrawFlatCheckBox(DirectXPaint paint, Rectangle r, ButtonState state)
        {
            bool fBackground = (state & ButtonState.Inactive) == ButtonState.Inactive;
            Brush control = fBackground ? SystemBrushes.Control : SystemBrushes.Window;
            Color controlDark = fBackground ? SystemColors.ControlDark : SystemColors.ControlText;
            // Inset by one pixel on each side. For r = 13×13 at (0,0) the fill is (1,1,11,11) and
            // the outline below is (1,1,10,10), which keeps the pen inside the fill.
            Rectangle bounds = new Rectangle(r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
            paint.FillRectangleCore(control, bounds);
            if ((state & ButtonState.Checked) == ButtonState.Checked)
            {
                if (checkImage == null || checkImage.Size != r.Size)
                {
                    if (checkImage != null)
                    {
                        checkImage.Dispose();
                        checkImage = null;
                    }
                    NativeMethods.RECT newrect = new NativeMethods.RECT(0, 0, r.Width, r.Height);
                    Bitmap image = new Bitmap(r.Width, r.Height);
                    DrawFrameControl(image, newrect, DFC_MENU, DFCS_MENUCHECK);
                    image.MakeTransparent();
                    checkImage = image;
                }
                // Black in the glyph becomes controlDark and white stays white, with alpha kept,
                // so one colour-neutral cached bitmap serves both the active and the inactive
                // look.
                ColorMatrix colorMatrix = RemapBlackAndWhitePreserveTransparentMatrix(controlDark, Color.White);
                Rectangle r3 = new Rectangle(r.X + 1, r.Y, r.Width, r.Height);
                paint.DrawImageCore(checkImage, r3, new RectangleF(Point.Empty, r.Size), colorMatrix, InterpolationMode.Default, DXImageType.Default, false);
            }
            paint.DrawRectangleCore(SystemPens.ControlDark, new RectangleF(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1));
        }
        /// <summary>
        /// GDI+ multiplies the row [R G B A 1] by this matrix, giving R' = blackR·(1−R) + whiteR·G,
        /// and the same for G' and B'. Black (0,0,0) becomes replaceBlack, and white (1,1,1) gives
        /// −blackR + whiteR + blackR = replaceWhite. Alpha passes through via Matrix33.
        /// </summary>
        static ColorMatrix RemapBlackAndWhitePreserveTransparentMatrix(Color replaceBlack, Color replaceWhite)
        {
            float blackR = replaceBlack.R / 255f;
            float blackG = replaceBlack.G / 255f;
            float blackB = replaceBlack.B / 255f;
            float whiteR = replaceWhite.R / 255f;
            float whiteG = replaceWhite.G / 255f;
            float whiteB = replaceWhite.B / 255f;
            return new ColorMatrix
            {
                Matrix00 = -blackR,
                Matrix01 = -blackG,
                Matrix02 = -blackB,
                Matrix10 = whiteR,
                Matrix11 = whiteG,
                Matrix12 = whiteB,
                Matrix33 = 1f,
                Matrix40 = blackR,
                Matrix41 = blackG,
                Matrix42 = blackB,
                Matrix44 = 1f
            };
        }
        private static void DrawSimpleCheckBox(DirectXPaint paint, Rectangle r, int type, int state) {
            NativeMethods.RECT newrect = new NativeMethods.RECT(0, 0, r.Width, r.Height);
            using (Bitmap bitmap = new Bitmap(r.Width, r.Height))
            {
                DrawFrameControl(bitmap, newrect, type, state);
                paint.DrawImageCore(bitmap, r, new RectangleF(Point.Empty, r.Size), null, InterpolationMode.Default, DXImageType.Default, false);
            }
        }
        static void DrawFrameControl(Bitmap bitmap, NativeMethods.RECT rect, int type, int state)
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The bitmap is cleared to transparent so only what the native call paints
                // remains. The HDC is released in finally so the Graphics is usable and disposable
                // even if the native call throws.
                graphics.Clear(Color.Transparent);
                IntPtr hdc = graphics.GetHdc();
                try {
                    NativeMethods.DrawFrameControl(new System.Runtime.InteropServices.HandleRef(null, hdc), rect, type, state);
                }
                finally {
                    graphics.ReleaseHdc(hdc);
                }
            }
        }
    }
}
