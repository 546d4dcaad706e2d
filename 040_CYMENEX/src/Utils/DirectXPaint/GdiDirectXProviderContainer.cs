/*
 * Shows GDI-painted controls on a DirectX surface by rendering the control into a cached Bitmap
 * and drawing that bitmap through the provider's DirectXPaint. GDI-supported controls are painted
 * through Owner.OnPaint on the bitmap's DC, and other controls through Control.DrawToBitmap.
 * BeforeWndProc takes over WM_PAINT for GDI-supported controls. AfterWndProc handles the
 * registered WM_CONTROLDRAWN message and, for other controls, WM_PAINT after default processing.
 * Queued WM_CONTROLDRAWN messages are drained after each copy, IsInRender blocks re-entrant
 * copies, and DrawToGdiBuffer lets callers add GDI drawing over the cached image and push it
 * again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
namespace CYMENEX.Utils.DirectXPaint
{
    public class GdiDirectXProviderContainer : DirectXProviderContainer
    {
        public bool IsGdiSupportedControl { get; set; } = true;
        public GdiDirectXProviderContainer(IDirectXProviderOwner owner) : base(owner) { }
        static GdiDirectXProviderContainer()
        {
            // RegisterWindowMessage returns the same id for the same string across the system, so
            // every instance and every window shares this one message id.
            WM_CONTROLDRAWN = NativeMethods.RegisterWindowMessage("DirectXForm.ControlDrawnMessage");
        }
        public static int WM_CONTROLDRAWN { get; }
        public override bool BeforeWndProc(ref Message m)
        {
            // Until the provider is initialized, messages are left to normal processing.
            if (!DirectXProvider.Initialized) return false;
            if (IsGdiSupportedControl && m.Msg == NativeMethods.WM_PAINT)
                if (Owner.Control.IsHandleCreated)
                {
                    // A zero WParam means no DC came with WM_PAINT, so BeginPaint/EndPaint wrap
                    // the copy and validate the update region; with a DC supplied, the copy runs
                    // directly.
                    if (m.WParam == IntPtr.Zero)
                    {
                        var s = new NativeMethods.PAINTSTRUCT();
                        var _ = NativeMethods.BeginPaint(Owner.Control.Handle, ref s);
                        try { CopyControlToDirectXDevice(); }
                        finally { NativeMethods.EndPaint(Owner.Control.Handle, ref s); }
                    }
                    else CopyControlToDirectXDevice();
                    return true;
                }
            return false;
        }
        public override void AfterWndProc(ref Message m)
        {
            if (!DirectXProvider.Initialized) return;
            // WM_CONTROLDRAWN first drains duplicates, then copies only if the control is visible,
            // and never reaches the base handler.
            if (m.Msg == WM_CONTROLDRAWN)
            {
                ClearMessageLoop();
                if (Owner.Control.Visible) CopyControlToDirectXDevice();
                return;
            }
            else if (!IsGdiSupportedControl && m.Msg == NativeMethods.WM_PAINT)
                CopyControlToDirectXDevice();
            else
                base.AfterWndProc(ref m);
        }
        /// <summary>
        /// PM_REMOVE removes each queued WM_CONTROLDRAWN for this window, so a burst of them
        /// collapses into at most one copy.
        /// </summary>
        void ClearMessageLoop()
        {
            NativeMethods.NativeMessage wm;
            while (NativeMethods.PeekMessage(out wm, Owner.Control.Handle, WM_CONTROLDRAWN, WM_CONTROLDRAWN,
            NativeMethods.PEEKMESSAGE_REMOVE_TYPE.PM_REMOVE)) ;
        }
        public void DrawToGdiBuffer(Action<Graphics> action)
        {
            // This is a no-op for controls without GDI support or before the first copy has
            // created the bitmap.
            if (!IsGdiSupportedControl || CachedBitmap == null) return;

            var size = CachedBitmap.Size;
            using (var g = Graphics.FromImage(CachedBitmap))
            {
                var g1 = g.GetHdc();
                var hdcBuffer = NativeMethods.CreateCompatibleDC(g1);
                IntPtr handleBmpOld = IntPtr.Zero;
                IntPtr handleBmpNew = CachedBitmap.GetHbitmap();
                try
                {
                    handleBmpOld = NativeMethods.SelectObject(hdcBuffer, handleBmpNew);
                    // Copies the bitmap's current pixels into its own HDC, so the action draws on
                    // top of the existing image.
                    NativeMethods.BitBlt(g1, 0, 0, size.Width, size.Height, hdcBuffer, 0, 0,
                        NativeMethods.SRCCOPY);
                }
                finally
                {
                    NativeMethods.SelectObject(hdcBuffer, handleBmpOld);
                    // GetHbitmap creates a new GDI bitmap each call, which must be deleted here.
                    NativeMethods.DeleteObject(handleBmpNew);
                    NativeMethods.DeleteDC(hdcBuffer);
                }
                using (var temp = Graphics.FromHdc(g1))
                    action(temp);
                g.ReleaseHdc(g1);
            }
            // After ReleaseHdc the bitmap holds the combined result, which is then pushed to the
            // DirectX surface over the whole control.
            var bounds = new Rectangle(Point.Empty, Owner.Control.Size);
            using (var cache = new GraphicsCache(new DXPaintEventArgs(null, bounds)))
                ProcessPaintAction(cache, () => DrawCachedBitmapToDC(bounds));
        }
        bool IsInRender { get; set; }
        void CopyControlToDirectXDevice()
        {
            // IsInRender makes a nested paint triggered during OnPaint or DrawToBitmap return at
            // once instead of recursing.
            if (!Owner.Control.IsHandleCreated || IsInRender) return;
            var h = Owner.Control.Handle;
            var newSize = Owner.Control.Size;
            // For an empty or negative size no bitmap is made, and pending WM_CONTROLDRAWN
            // messages are dropped so they do not retrigger this path.
            if (newSize.Width <= 0 || newSize.Height <= 0)
            {
                ClearMessageLoop();
                return;
            }
            IsInRender = true;
            try
            {
                // The bitmap is reallocated only on a size change; for example, resizing from
                // 200x100 to 200x120 replaces it, while repaints at 200x120 reuse it.
                if (CachedBitmap == null || CachedBitmap.Size != newSize)
                {
                    CachedBitmap?.Dispose();
                    CachedBitmap = new Bitmap(newSize.Width, newSize.Height);
                }
                if (IsGdiSupportedControl)
                {
                    using (var bitmapGraphics = Graphics.FromImage(CachedBitmap))
                    {
                        var hdcBuffer = bitmapGraphics.GetHdc();
                        using (var g = Graphics.FromHdc(hdcBuffer))
                            Owner.OnPaint(new PaintEventArgs(g, new Rectangle(Point.Empty, newSize)));
                        bitmapGraphics.ReleaseHdc(hdcBuffer);
                    }
                }
                else
                    DrawToBitmap(CachedBitmap, new Rectangle(Point.Empty, newSize));
                var bounds = new Rectangle(Point.Empty, newSize);
                using (var cache = new GraphicsCache(new DXPaintEventArgs(null, bounds)))
                    ProcessPaintAction(cache, () => DrawCachedBitmapToDC(bounds));
                // Draining after the copy stops messages posted during painting from causing a
                // second identical copy.
                ClearMessageLoop();
            }
            finally { IsInRender = false; }
        }
        protected virtual void DrawToBitmap(Bitmap bmp, Rectangle bounds)
        {
            Owner.Control.DrawToBitmap(bmp, bounds);
        }
        Bitmap CachedBitmap { get; set; }
        [System.Security.SecuritySafeCritical]
        void DrawCachedBitmapToDC(Rectangle bounds)
        {
            var paint = DirectXProvider.DirectXPaint;
            // A device bitmap is created from CachedBitmap on every draw and released right after
            // drawing.
            var image = paint.CreateBitmapInternal(CachedBitmap);
            paint.DrawImageUnscaled(image, bounds, bounds, null, D2D1_INTERPOLATION_MODE.ANISOTROPIC, DXImageType.Default);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(image);
        }
        protected override void DisposeCore()
        {
            // The provider is released first, then the cached bitmap is disposed and cleared.
            base.DisposeCore();
            if (CachedBitmap != null)
            {
                CachedBitmap.Dispose();
                CachedBitmap = null;
            }
        }
    }
}
