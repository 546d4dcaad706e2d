/*
 * Renders a control into an image by sending it WM_PRINT. The three overloads call each other in a
 * chain. The device-context overload wraps the handle in a Graphics and passes it to the Graphics
 * overload. That overload prints into a temporary bitmap, which it fills through the Bitmap
 * overload, and then draws the result at the target location. The Bitmap overload does the actual
 * WM_PRINT into a clipped bitmap and copies it onto the target.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.Utils
{
    public static class DrawToBitmapHelper
    {
        /// <summary>
        /// https://stackoverflow.com/questions/405086/c-sharp-print-control-to-printerdocument-or-image
        /// Draw a form and all its controls to a bitmap
        /// </summary>
        public static void DrawToBitmap(Control control, Bitmap bmp, Rectangle targetBounds, DrawToBitmapFlags flags)
        {
            // Empty bounds or negative offsets make the call a silent no-op rather than an
            // exception.
            if (targetBounds.Width <= 0 || targetBounds.Height <= 0 || targetBounds.X < 0 || targetBounds.Y < 0)
            {
               return;
            }

            // Reading control.Handle on a control without a handle would create one, so controls
            // that are not yet shown are skipped.
            if (!control.IsHandleCreated)
            {
                return;
            }
            // The control is clipped to the smaller size on each axis. For example, a 300x200
            // control with 250x400 bounds at (10,10) gives a 250x200 image drawn at (10,10).
            var width = Math.Min(control.Width, targetBounds.Width );
            var height = Math.Min(control.Height, targetBounds.Height);
            if (width <= 0 || height <= 0)
            {
                return;
            }
            using (var part = new Bitmap(width, height, bmp.PixelFormat))
            {
                using (var g = Graphics.FromImage(part))
                {
                    // While the HDC is held, g cannot draw, so it is released before part is read.
                    var hdc = g.GetHdc();
                    // The flags value goes in lParam and selects which parts of the control are
                    // painted.
                    NativeMethods.SendMessage(
                        control.Handle, NativeMethods.WM_PRINT,
                        hdc, new IntPtr((int)flags));
                    g.ReleaseHdc(hdc);
                }
                using (var target = Graphics.FromImage(bmp))
                {
                    target.DrawImage(part, new Rectangle(targetBounds.X, targetBounds.Y, width, height));
                }
            }
        }
        /// <summary>
        /// https://stackoverflow.com/questions/405086/c-sharp-print-control-to-printerdocument-or-image
        /// Draw a form and all its controls to a bitmap
        /// </summary>
        public static void DrawToBitmap(Control control, Graphics g, Rectangle targetBounds, DrawToBitmapFlags flags)
        {
            if (targetBounds.Width <= 0 || targetBounds.Height <= 0 || targetBounds.X < 0 || targetBounds.Y < 0)
            {
                return;
            }
            if (!control.IsHandleCreated)
            {
                return;
            }
            var width = Math.Min(control.Width, targetBounds.Width);
            var height = Math.Min(control.Height, targetBounds.Height);
            if (width <= 0 || height <= 0)
            {
                return;
            }
            // The control prints into a bitmap of the clipped size, which is then drawn at the
            // target location.
            using (var part = new Bitmap(width, height))
            {
                // Bounds at the origin make the nested call fill part exactly at (0,0).
                DrawToBitmap(control, part, new Rectangle(0, 0, width, height), flags);
                g.DrawImage(part, new Rectangle(targetBounds.X, targetBounds.Y, width, height));
            }
        }

        /// <summary>
        /// https://stackoverflow.com/questions/405086/c-sharp-print-control-to-printerdocument-or-image
        /// Draw a form and all its controls to a bitmap
        /// </summary>
        public static void DrawToBitmap(Control control, IntPtr hdc, Rectangle targetBounds, DrawToBitmapFlags flags)
        {
            if (targetBounds.Width <= 0 || targetBounds.Height <= 0 || targetBounds.X < 0 || targetBounds.Y < 0)
            {
                return;
            }
            
            if (!control.IsHandleCreated)
            {
                return;
            }
            // The Graphics lives only for this call and lets the Graphics overload draw onto the
            // caller's device context.
            using (var g = Graphics.FromHdc(hdc))
            {
                DrawToBitmap(control, g, targetBounds, flags);
            }
        }
    }
}
