/*
 * A layered window that can paint its content with Direct2D through a DirectXProvider created on
 * first use. DirectX is set up after the handle is created, but only once the window has a
 * non-zero size; until then SetBoundsCore retries it. The provider is disposed on ReleaseHandle,
 * on WM_DESTROY, or on a handle change after WM_CLOSE. Subclasses draw in the abstract
 * UpdateDirectXLayeredWindow(DirectXPaint), which the public overload wraps in
 * StartRender/EndRender unless SuppressUpdate is set. An animation is started by posting a
 * registered message, and WndProc then runs a blocking frame loop that pumps this window's own
 * messages between frames.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Internal;

namespace CYMENEX.Utils.DirectXPaint.DirectComposition
{
    public abstract class DirectXLayeredWindow : DXLayeredWindowEx, IDirectXClient, ISupportDirectComposition
    {
        private DirectXProvider directXProvider;

        private const int PM_REMOVE = 0x0001;
        private const int WM_CLOSE = 0x0010;
        private const int WM_DESTROY = 0x0002;
        /// <summary>
        /// A system-wide registered message id, so the animation starts from the message queue
        /// rather than inside the caller's stack.
        /// </summary>
        private static readonly int WM_RUNANIMATION = NativeMethods.RegisterWindowMessage("TransitionAdornerWindow.RunAsyncAnimation");

        /// <summary>
        /// Set when WM_CLOSE arrives, so that OnHandleChange can dispose the provider once the
        /// handle is gone.
        /// </summary>
        private bool isCloseRequested;
        /// <summary>
        /// Alpha 1 gray, used to clear the GDI back buffer to a nearly transparent color whenever
        /// Direct2D supplies the content.
        /// </summary>
        private static Color transparentColor = Color.FromArgb(1, Color.Gray);

        protected abstract void UpdateDirectXLayeredWindow(DirectXPaint dxPaint);

        /// <summary>
        /// Created on first access from any caller, including the IDirectXClient members and
        /// SetBoundsCore.
        /// </summary>
        protected DirectXProvider DirectXProvider
        {
            get
            {
                if (directXProvider == null)
                {
                    directXProvider = new DirectXProvider(this);
                }
                return directXProvider;
            }
        }

        /// <summary>
        /// DirectX setup runs only after the base class has created the handle.
        /// </summary>
        public override void CreateHandle(CreateParams cp)
        {
            base.CreateHandle(cp);
            this.InitializeDirectX();
        }

        public override void ReleaseHandle()
        {
            base.ReleaseHandle();
            this.DestroyDirectXProvider();
        }

        /// <summary>
        /// Covers a close that destroys the handle without a WM_DESTROY reaching this WndProc: once
        /// closing has been requested and the handle is no longer created, the provider is
        /// released.
        /// </summary>
        protected override void OnHandleChange()
        {
            if (this.isCloseRequested && !IsCreated)
            {
                this.DestroyDirectXProvider();
            }

            base.OnHandleChange();
        }

        protected virtual bool UseDirectXPaint
        {
            get { return false; }
        }

        protected virtual void OnDXAnimationStart()
        {

        }

        protected virtual void OnDXAnimationFrameStep(double progress)
        {

        }

        protected virtual void OnDXAnimationComplete()
        {

        }

        protected virtual double AnimationTime
        {
            get { return 500; }
        }

        /// <summary>
        /// Runs synchronously inside WndProc until progress reaches 1. Progress is elapsed
        /// milliseconds divided by AnimationTime: with 500 ms, 250 ms elapsed gives 0.5. The last
        /// frame can exceed 1 (520 ms gives 1.04), and that value is passed to
        /// OnDXAnimationFrameStep unclamped. The loop body always runs at least once.
        /// </summary>
        private void RunDirectXAnimation()
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            double time = this.AnimationTime;

            OnDXAnimationStart();
            NativeMethods.NativeMessage msg = new NativeMethods.NativeMessage();
            IntPtr handle = Handle;
            double progress;
            do
            {
                // A non-positive AnimationTime yields progress 1, so exactly one frame is drawn.
                progress = time > 0 ? stopwatch.ElapsedMilliseconds / time : 1;
                // Removes and dispatches only this window's pending messages, so it keeps reacting
                // while the loop blocks its own message queue.
                while (NativeMethods.PeekMessage(out msg, handle, 0, 0, PM_REMOVE))
                {
                    NativeMethods.SendMessage(msg.handle, msg.msg, msg.wParam, msg.lParam);
                }
                // If a dispatched message destroyed the window, a close is posted and the loop
                // exits without calling OnDXAnimationComplete.
                if (!IsCreated)
                {
                    LayeredWindowMessanger.PostClose(handle);
                    return;
                }

                OnDXAnimationFrameStep(progress);
                UpdateDirectXLayeredWindow();

            } while (progress < 1);

            // Blocks every later UpdateDirectXLayeredWindow call, so the final frame stays on
            // screen until a subclass clears the flag.
            SuppressUpdate = true;
            OnDXAnimationComplete();
        }

        /// <summary>
        /// The close flag and provider disposal are handled before the base class processes the
        /// message.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CLOSE)
            {
                this.isCloseRequested = true;
            }

            if (m.Msg == WM_DESTROY)
            {
                this.DestroyDirectXProvider();
            }
            if (m.Msg == DirectXLayeredWindow.WM_RUNANIMATION)
            {
                this.RunDirectXAnimation();
            }

            base.WndProc(ref m);
        }

        protected virtual void DestroyDirectXProvider()
        {
            DisposeHelper.Dispose(ref directXProvider);
        }

        /// <summary>
        /// Returns early if the provider is already enabled or the subclass has not opted in via
        /// UseDirectXPaint. A zero width or height defers setup by raising
        /// initializingDirectXOnResize. When the device lacks the SlideFade custom effect, the
        /// freshly created DirectX paint is torn down again.
        /// </summary>
        protected virtual void InitializeDirectX()
        {
            if (this.DirectXProvider.Enabled || !this.UseDirectXPaint)
            {
                return;
            }
            if (this.Size.Width > 0 && this.Size.Height > 0)
            {
                this.DirectXProvider.Initialize();
                if (this.DirectXProvider.Enabled && !this.DirectXProvider.DirectXPaint.CustomEffectFactory.IsEffectSupported(CustomEffectType.SlideFade))
                {
                    this.DirectXProvider.DestroyDirectXPaintInternal();
                }
                this.initializingDirectXOnResize = false;
            }
            else
            {
                this.initializingDirectXOnResize = true;
            }
        }

        /// <summary>
        /// Posting instead of calling lets the current message finish before the blocking animation
        /// loop begins.
        /// </summary>
        protected void RunDXAnimationAsync()
        {
            NativeMethods.PostMessage(this.Handle, DirectXLayeredWindow.WM_RUNANIMATION, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Only Bitmap instances are copied; any other Image is ignored. The pixels are locked as
        /// 32bpp premultiplied ARGB to match the premultiplied B8G8R8A8 format of CreateDXBitmap,
        /// and the whole image is written to the top-left of dxBitmap.
        /// </summary>
        [CLSCompliant(false)]
        protected void UpdateDXBitmapContent(ID2D1Bitmap dxBitmap, Image image)
        {
            var bitmap = image as Bitmap;
            if (bitmap == null)
            {
                return;
            }

            Rectangle rect = new Rectangle(Point.Empty, bitmap.Size);
            var bitmapData = bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            try
            {
                D2D_RECT_U destRect = new D2D_RECT_U(rect);
                dxBitmap.CopyFromMemory(ref destRect, bitmapData.Scan0, (uint)bitmapData.Stride);
            }
            finally
            {
                bitmap.UnlockBits(bitmapData);
            }
        }

        /// <summary>
        /// Creates an uninitialized bitmap (null data, zero pitch) whose format matches
        /// UpdateDXBitmapContent. The provider's DirectXPaint must already exist.
        /// </summary>
        [CLSCompliant(false)]
        protected ID2D1Bitmap CreateDXBitmap(Size size)
        {
            var bitmapProps = new D2D1_BITMAP_PROPERTIES1
            {
                pixelFormat = new D2D1_PIXEL_FORMAT
                {
                    format = DXGI_FORMAT.B8G8R8A8_UNORM,
                    alphaMode = D2D1_ALPHA_MODE.PREMULTIPLIED
                },
            };
            return DirectXProvider.DirectXPaint.DeviceContext2D.Instance.CreateBitmap(new D2D_SIZE_U(size), IntPtr.Zero, 0, ref bitmapProps);
        }

        /// <summary>
        /// After every bounds change the provider learns the new size, deferred setup is retried,
        /// and the window is redrawn. The redraw is skipped while UpdateLocation holds the lock
        /// counter, so a plain move does not re-render.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);

            this.DirectXProvider.OnSizeChanged();

            if (this.initializingDirectXOnResize)
            {
                this.InitializeDirectX();
            }

            if ((this.ShouldUpdateDirectXOnResize) && this.DirectXProvider.Enabled && this.lockUpdateCounter == 0)
            {
                this.UpdateDirectXLayeredWindow();
            }
        }

        /// <summary>
        /// The counter is restored in finally, so an exception from the base move cannot leave
        /// redraws suppressed.
        /// </summary>
        protected internal override void UpdateLocation(Point location)
        {
            lockUpdateCounter++;
            try
            {
                base.UpdateLocation(location);
            }
            finally
            {
                lockUpdateCounter--;
            }
        }

        protected internal bool DirectXEnabled
        {
            get { return this.DirectXProvider.Enabled; }
        }

        /// <summary>
        /// Direct2D content is rendered first, and then the base class runs its own layered-window
        /// update.
        /// </summary>
        protected override void UpdateLayeredWindowCore(Action<IntPtr> updateBackBufferCallback)
        {
            if (DirectXEnabled)
            {
                this.UpdateDirectXLayeredWindow();
            }
            base.UpdateLayeredWindowCore(updateBackBufferCallback);
        }

        /// <summary>
        /// With DirectX enabled the GDI path draws nothing and only clears, so it cannot paint over
        /// the Direct2D output.
        /// </summary>
        protected override void DrawToBackBufferCore(Graphics g)
        {
            if (DirectXEnabled)
            {
                g.Clear(transparentColor);
                return;
            }

            base.DrawToBackBufferCore(g);
        }

        /// <summary>
        /// Skipped entirely while SuppressUpdate is set, for example after an animation completes.
        /// </summary>
        public void UpdateDirectXLayeredWindow()
        {
            if (SuppressUpdate)
            {
                return;
            }

            var dxPaint = this.DirectXProvider.DirectXPaint;
            dxPaint.StartRender(new DirectXRenderArgs() { CopyFrontBuffer = false });
            this.UpdateDirectXLayeredWindow(dxPaint);
            dxPaint.EndRender();
        }

        protected bool SuppressUpdate { get; set; }

        /// <summary>
        /// Greater than zero while UpdateLocation is running, which suppresses redraws in
        /// SetBoundsCore.
        /// </summary>
        private int lockUpdateCounter;
        /// <summary>
        /// True while DirectX setup waits for a non-zero size.
        /// </summary>
        private bool initializingDirectXOnResize;

        protected virtual bool ShouldUpdateDirectXOnResize
        {
            get { return true; }
        }

        #region IDirectXClient

        /// <summary>
        /// Fixed answers for the provider. The client has no Control or scroller, GDI graphics and
        /// DirectX paint events are unsupported and throw, and losing DirectX paint falls back to
        /// Invalidate.
        /// </summary>
        bool IDirectXClient.IsDesignMode { get { return false; } }
        /// <summary>
        /// The client size maps to the whole window size, because this class has no separate client
        /// area.
        /// </summary>
        System.Drawing.Size IDirectXClient.ClientSize { get { return this.Size; } set { this.Size = value; } }
        bool IDirectXClient.UseDirectXPaint { get { return true; } set { } }
        DirectXProvider IDirectXClient.DirectXProvider { get { return this.DirectXProvider; } }
        System.Drawing.Color IDirectXClient.BackColor { get { return System.Drawing.Color.Red; } }
        bool IDirectXClient.IsHandleCreated { get { return this.IsCreated; } }
        void IDirectXClient.GdipInvalidate() { this.Invalidate(); }
        Control IDirectXClient.Control { get { return null; } }
        DirectXScroller IDirectXClient.GetDirectXScroller() { return null; }
        Graphics IDirectXClient.CreateGraphics() { throw new NotSupportedException(); }
        void IDirectXClient.ProcessDirectXPaint(PaintEventArgs args) { throw new NotSupportedException(); }
        void IDirectXClient.OnDirectXPaintDisabled() { this.Invalidate(); }
        void IDirectXClient.OnDirectXPaintEnabled() { }
        void IDirectXClient.RecreateHandle() { }
        void IDirectXClient.ReleaseDirectXResources() { }
        bool IDirectXClient.InvokeRequired { get { return false; } }

        #endregion

        #region ISupportDirectComposition

        /// <summary>
        /// Composition is always reported as enabled. The visuals are stored for the compositor,
        /// and the remaining hooks do nothing.
        /// </summary>
        IDCompositionVisual ISupportDirectComposition.Visual { get; set; }
        IDCompositionVisual ISupportDirectComposition.RootVisual { get; set; }
        bool ISupportDirectComposition.CompositionEnabled { get { return true; } }
        void ISupportDirectComposition.PrepareForComposition() { }
        void ISupportDirectComposition.ResetCompositionSettings() { }
        void ISupportDirectComposition.SetBackColor(System.Drawing.Color formTransparencyKey) { }
        System.Drawing.Color ISupportDirectComposition.GetSkinBackColor() { return System.Drawing.Color.Transparent; }

        #endregion
    };
}
