/*
 * Extension helpers used by the overlay code. They read skin element properties, get window and
 * mouse geometry through native calls, choose a control's effective look and feel, draw images
 * with partial opacity, find the form that owns a control, and round doubles to bytes. They are
 * independent of each other and keep no shared state.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CYMENEX.Utils;

namespace CYMENEX.XtraSplashScreen
{

    internal static class SkinElementExtensions
    {
        public static int? GetRotationDuration(this CYMENEX.Skins.SkinElement @this)
        {
            int? value = null;
            // The rotation duration is the frame delay times the frame count, for example 50 × 12
            // = 600. It is null unless the skin element defines both properties.
            if (@this.ContainsProperty(CommonSkins.OptFrameDelay)
             && @this.ContainsProperty(CommonSkins.OptFrameCount))
                value = @this.GetIntProperty(CommonSkins.OptFrameDelay)
                      * @this.GetIntProperty(CommonSkins.OptFrameCount);
            return value;
        }

        public static bool ContainsProperty(this CYMENEX.Skins.SkinElement @this, string propertyName)
        {
            return @this.Properties.ContainsProperty(propertyName);
        }

        public static int GetIntProperty(this CYMENEX.Skins.SkinElement @this, string propertyName)
        {
            return @this.Properties.GetInteger(propertyName);
        }
    }

    internal static class ControlExtensions
    {
        public static Rectangle? GetWindowRect(this Control @this)
        {
            // There is no native rectangle before the handle exists, so null is returned and no
            // handle gets created.
            if (!@this.IsHandleCreated)
                return null;
            var rect = new CYMENEX.Utils.Drawing.Helpers.NativeMethods.RECT();
            CYMENEX.Utils.Drawing.Helpers.NativeMethods.GetWindowRect(@this.Handle, ref rect);
            Rectangle bounds = rect.ToRectangle();
            // For a maximized form, the native window rectangle can reach past the screen's
            // working area. It is clipped to the working area of the screen that contains it.
            if (!bounds.IsEmpty && @this is Form && CYMENEX.Utils.Drawing.Helpers.NativeMethods.IsZoomed(@this.Handle))
                bounds.Intersect(Screen.GetWorkingArea(bounds));
            return bounds;
        }

        public static Point GetMousePosition(this NativeWindow @this)
        {
            // Without a handle there is no client origin to map to, so this throws instead of
            // returning screen coordinates.
            if (@this.Handle == IntPtr.Zero)
                throw new InvalidOperationException();
            // Control.MousePosition is in screen coordinates. ScreenToClient converts it in place
            // to coordinates relative to this window's client area.
            var point = new CYMENEX.Utils.Drawing.Helpers.NativeMethods.POINT(Control.MousePosition);
            CYMENEX.Utils.Drawing.Helpers.NativeMethods.ScreenToClient(@this.Handle, ref point);
            return point.ToPoint();
        }

        public static bool IsVisible(this Control @this)
        {
            if (!@this.Visible)
                return false;
            Rectangle bounds = @this.Bounds;
            // A visible control counts as hidden only when it sits at exactly (-Width, -Height).
            // For example, a 100×50 control at (-100, -50) returns false, but one at (-100, 0)
            // returns true.
            return bounds.X != -bounds.Width || bounds.Y != -bounds.Height;
        }

        public static CYMENEX.LookAndFeel.UserLookAndFeel GetLookAndFeel(this Control @this)
        {
            var isupportLookAndFeel = @this as CYMENEX.LookAndFeel.ISupportLookAndFeel;
            var lookAndFeel = isupportLookAndFeel != null ? isupportLookAndFeel.LookAndFeel : null;
            // The control's own active look and feel is used only when the control implements
            // ISupportLookAndFeel and has opted out of the default. Every other case falls back to
            // UserLookAndFeel.Default.
            if (lookAndFeel != null && !lookAndFeel.UseDefaultLookAndFeel)
                return lookAndFeel.ActiveLookAndFeel;
            return CYMENEX.LookAndFeel.UserLookAndFeel.Default;
        }

        /// <summary>
        ///   Draw <paramref name="image">
        ///   image</paramref> with a resulting opacity alpha.
        /// </summary>
        public static void DrawImage(this CYMENEX.Utils.Drawing.GraphicsCache @this, Image image, Rectangle bounds, byte alpha)
        {
            // Maps the byte range onto 0–1 for the float overload, so 255 gives full opacity and
            // 128 gives about 0.502.
            @this.DrawImage(image, bounds, alpha / 255f);
        }
        /// <summary>
        ///   Draw <paramref name="image">
        ///   image</paramref> with a resulting opacity alpha.
        /// </summary>
        public static void DrawImage(this CYMENEX.Utils.Drawing.GraphicsCache @this, Image image, Rectangle bounds, float alpha)
        {
            // A new ColorMatrix starts as the identity, so only the alpha channel is scaled, by
            // the Matrix33 factor.
            var colorMatrix = new ColorMatrix { Matrix33 = alpha };
            @this.Paint.DrawImageWithColorMatrix(@this.Graphics, image, bounds,
                                                 new Rectangle(0, 0, image.Width, image.Height),
                                                 colorMatrix);
        }

        public static Form GetOwnerForm(this Control @this)
        {
            Form form = @this.FindTopLevelForm();
            // An MDI child's owner is reported as its MDI parent form. Null passes through when
            // the control is not on any form.
            if (form != null && form.IsMdiChild)
                form = form.MdiParent;
            return form;
        }

        /// <summary>
        ///   Returns the top-most level parent form of the specified control.
        /// </summary>
        public static Form FindTopLevelForm(this Control @this)
        {
            Form form = @this.FindForm();
            // Climbs through nested, non-top-level forms until it reaches a top-level form or one
            // with no parent.
            while (form?.Parent != null && !form.TopLevel)
                form = form.Parent.FindForm();
            return form;
        }

        public static bool SupportsSvg(this CYMENEX.Skins.SkinElement @this)
        {
            return @this.Image.HasSvgImage;
        }

        /// <summary>
        ///   Round a double value to the nearest byte.
        /// </summary>
        public static byte MathRound(this double value)
        {
            // Adds 0.5 and truncates, so 2.5 becomes 3 and 2.49 becomes 2.
            return (byte)(value + 0.5);
        }
    }
}
