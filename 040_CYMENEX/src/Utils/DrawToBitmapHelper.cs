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
            // An empty target or one with a negative origin draws nothing and raises no error.
            if (targetBounds.Width <= 0 || targetBounds.Height <= 0 || targetBounds.X < 0 || targetBounds.Y < 0)
            {
               return;
            }

            // Reading Handle on a control with no window would create one, so such controls are
            // skipped.
            if (!control.IsHandleCreated)
            {
                return;
            }
            var width = Math.Min(control.Width, targetBounds.Width );
            var height = Math.Min(control.Height, targetBounds.Height);
            using (var g = Graphics.FromImage(bmp))
            {
                // Between GetHdc and ReleaseHdc the Graphics is locked for GDI+ calls, so the
                // control paints through the raw device context only.
                var hdc = g.GetHdc();
                // The flags travel as the WM_PRINT lParam and choose which parts the control
                // paints, such as client area, non-client area or children.
                NativeMethods.SendMessage(
                    control.Handle, NativeMethods.WM_PRINT,
                    hdc, new IntPtr((int)flags));
                // This must run before the using block disposes the Graphics, or the device
                // context stays held.
                g.ReleaseHdc(hdc);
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
            var hdc = g.GetHdc();
            NativeMethods.SendMessage(
                control.Handle, NativeMethods.WM_PRINT,
                hdc, new IntPtr((int)flags));
            // Only the device context is released here; the caller still owns and disposes the
            // Graphics.
            g.ReleaseHdc(hdc);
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
            var width = Math.Min(control.Width, targetBounds.Width);
            var height = Math.Min(control.Height, targetBounds.Height);
            // The caller owns this device context and must release it.
            NativeMethods.SendMessage(
                control.Handle, NativeMethods.WM_PRINT,
                hdc, new IntPtr((int)flags));
        }
    }
}
