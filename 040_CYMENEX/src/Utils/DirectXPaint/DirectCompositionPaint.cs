using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
#if DirectComposition
#endif

namespace CYMENEX.Utils.DirectXPaint
{
#if DirectComposition
    using CYMENEX.Utils.DirectXPaint.DirectComposition;
    using CYMENEX.Core.Security;
    using CYMENEX.Utils.Drawing.Helpers;

    public class DirectCompositionPaint : DirectXPaint
    {
        #region Members
        IDCompositionVisual compVisual;
        IDCompositionSurface compSurface;
        ID2D1Image renderTarget;
        IDXGISurface dxgiSurface;
        RenderBitmap rb;
        #endregion

        #region Properties
        public IDirectXClient FormClient { get; }
        IDirectXClient Parent { get; set; } = null;
        bool IsEmptyCompositionSurface { get; set; } = true;
        #endregion

        public DirectCompositionPaint(IDirectXClient owner, IDirectXClient formClient)
            :base(owner)
        {
            FormClient = formClient;
            UpdateParent();
            UseDirectComposition = true;
        }

        private void UpdateParent()
        {
            Parent = GetDirectXClientParent();
        }

        private IDirectXClient GetDirectXClientParent()
        {
            Control parent = Owner.Control;
            while (parent != null)
            {
                parent = parent.Parent;
                if (parent is IDirectXClientProvider)
                    return ((IDirectXClientProvider)parent).DirectXClient;
                if (parent is IDirectXClient)
                    return (IDirectXClient)parent;
            }
            return null;
        }

        private DirectXPaint Paint
        {
            get
            {
                return FormClient.DirectXProvider.DirectXPaint;
            }
        }

        public Color BackColor { get; set; }

        protected internal override bool AllowProcessPaintMessage { get { return (Paint != null) && !Paint.IsInPainting; } }

        public bool ShouldDrawToWicBitmap { get; set; }

        protected internal override void ProcessWmPrintClient(Message m)
        {
            ShouldDrawToWicBitmap = true;
            AllowUseControlCachedResource = false;
            try
            {
                Owner.DirectXProvider.Render();
                CopyWicBitmapDataToDC(m.WParam);
                if (rb != null)
                    rb.Dispose();
                rb = null;
            }
            finally
            {
                ShouldDrawToWicBitmap = false;
                AllowUseControlCachedResource = true;
            }
        }

        [System.Security.SecuritySafeCritical]
        private void CopyWicBitmapDataToDC(IntPtr hdc)
        {
            IWICBitmap bitmap = (rb != null) ? rb.WicBitmap : null;
            if (bitmap == null)
                return;
            int width = ViewPortSize.Width;
            int height = ViewPortSize.Height;
            WICRect rect = new WICRect() { Width = width, Height = height };
            int stride = width * 4;
            int bufferSize = stride * height;
            IntPtr memDc = NativeMethods.CreateCompatibleDC(hdc);
            IntPtr pixelsBuffer = Marshal.AllocHGlobal(bufferSize);
            IntPtr hbmp = NativeMethods.CreateCompatibleBitmap(hdc, width, height);
            try
            {
                bitmap.CopyPixels(ref rect, (uint)stride, (uint)bufferSize, pixelsBuffer);
                NativeMethods.SetBitmapBits(hbmp, bufferSize, pixelsBuffer);
                IntPtr pOld = NativeMethods.SelectObject(memDc, hbmp);
                try
                {
                    NativeMethods.BitBlt(hdc, 0, 0, width, height, memDc, 0, 0, SRCCOPY);
                }
                finally
                {
                    NativeMethods.SelectObject(memDc, pOld);
                }
            }
            finally
            {
                NativeMethods.DeleteObject(hbmp);
                Marshal.FreeHGlobal(pixelsBuffer);
                NativeMethods.DeleteDC(memDc);
            }
        }

        protected internal override void BeginDrawTransparentBackground()
        {
            DirectXPaint paint = Paint;
            if (paint != null)
                paint.RenderDestControl = Owner.Control;
        }

        protected internal override void EndDrawTransparentBackground()
        {
            DirectXPaint paint = Paint;
            if (paint != null)
                paint.RenderDestControl = null;
        }

        protected internal override bool IsInWmPrintClient { get { return ShouldDrawToWicBitmap; } }

        [CLSCompliant(false)]
        protected internal override ID2D1Factory1 D2DFactory { get { return Paint.D2DFactory; } }

        bool IsInInvalidPaint { get; set; }

        [System.Security.SecuritySafeCritical]
        public override RenderOperationState StartRender(DirectXRenderArgs e)
        {
            DirectXPaint paint = Paint;
            if (this.SuppressRender || paint == null || paint.SuppressRender)
            {
                IncrementRenderingCount();
                Control p = (paint != null) ? paint.RenderDestControl : null;
                if (p != null)
                {
                    Control c = Owner.Control;
                    while (p != null)
                    {
                        if (object.Equals(p, c))
                            return RenderOperationState.Invalid;
                        p = p.Parent;
                    }
                }
                return RenderOperationState.Busy;
            }

            IncrementRenderingCount();
            LockCommitCounter++;

            if (ShouldDrawToWicBitmap)
            {
                BeginDrawToWicBitmap(e.Cache);
                return RenderOperationState.Ok;
            }
            
            if (IsDirtyBuffer)
            {
                Resize();
                SetBufferDirty();
            }

            if (compSurface == null)
            {
                IsInInvalidPaint = true;
                return RenderOperationState.Invalid;
            }

			Rectangle r = e.Cache.PaintArgs.ClipRectangle;
            if ((r.Right >ViewPortSize.Width))
            {
                r.Width = ViewPortSize.Width - r.X;
            }
            if ((r.Bottom > ViewPortSize.Height))
            {
                r.Height = ViewPortSize.Height - r.Y;
            }
            if (r.Width <= 0 || r.Height <=0)
            {
                IsInInvalidPaint = true;
                return RenderOperationState.Invalid;
            }
            IntPtr hr = IntPtr.Zero;
            D2D_POINT_2U compOffset;
            Guid surfaceId = typeof(IDXGISurface).GUID;
            if (!IsEmptyCompositionSurface && r.Width >0 && r.Height>0)
            {
                ProcessScroll();
                IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(new D2D_RECT_L()));
                Marshal.StructureToPtr(new D2D_RECT_L(r), ptr, true);
                hr = compSurface.BeginDraw(ptr, ref surfaceId, out dxgiSurface, out compOffset);
                Marshal.FreeHGlobal(ptr);
                compOffset.x -= (uint)r.X;
                compOffset.y -= (uint)r.Y;
            }
            else
            {
                hr = compSurface.BeginDraw(IntPtr.Zero, ref surfaceId, out dxgiSurface, out compOffset);
            }
            if (hr != IntPtr.Zero)
            {
                IsInInvalidPaint = true;
                return RenderOperationState.Invalid;
            }
            D2D1_BITMAP_PROPERTIES1 props = new D2D1_BITMAP_PROPERTIES1();
            props.pixelFormat = new D2D1_PIXEL_FORMAT() { alphaMode = D2D1_ALPHA_MODE.PREMULTIPLIED, format = DXGI_FORMAT.B8G8R8A8_UNORM };
            props.bitmapOptions = D2D1_BITMAP_OPTIONS.TARGET | D2D1_BITMAP_OPTIONS.CANNOT_DRAW;
            Direct2DDeviceContext dc = paint.DeviceContext2D;
            renderTarget = (ID2D1Image)dc.CreateBitmapFromDxgiSurface(dxgiSurface, props);
            dc.BeginDraw();
            dc.SetTarget(renderTarget);
            dc.SetContextOffset(new PointF(compOffset.x, compOffset.y));
            return RenderOperationState.Ok;
        }

        protected internal override Rectangle CheckClipRectangle(Rectangle rect)
        {
            if ((rect.IsEmpty || this.ExtraDirtyRect.IsEmpty))
                return rect;
            return Rectangle.Union(rect, this.ExtraDirtyRect);
        }

        protected internal override void IncrementRenderingCount()
        {
            base.IncrementRenderingCount();
            var paint = Paint;
            if (paint != null)
                paint.IncrementRenderingCount();
        }

        protected internal override void DecrementRenderingCount()
        {
            base.DecrementRenderingCount();
            var paint = Paint;
            if (paint != null)
                paint.DecrementRenderingCount();
        }

        private void ProcessScroll()
        {
            DirectXScrollInfo s = Owner.DirectXProvider.GetScrollInfo();
            if (s == null)
                return;
            Rectangle r = s.Bounds;
            if (r.Width <= 0 || r.Height <= 0)
                return;
            RECT r1 = new RECT(r);
            RECT r2 = new RECT(r);
            compSurface.Scroll(ref r1, ref r2, s.Offset.X, s.Offset.Y);
        }

        [System.Security.SecuritySafeCritical]
        private bool BeginDrawToWicBitmap(Drawing.GraphicsCache cache)
        {
            rb = CreateRenderBitmap(ViewPortSize);
            if (rb == null || rb.WicBitmap == null)
                return false;
            ID2D1DeviceContext dc = (ID2D1DeviceContext)rb.RenderTarget;
            Direct2DDeviceContext context = new Direct2DDeviceContext(dc);
            this.DeviceContext2D = context;
            dc.BeginDraw();
            return true;
        }

        private void EndDrawToWicBitmap()
        {
            ShouldDrawToWicBitmap = false;
            if (rb.IsDisposed)
                rb = null;
            Direct2DDeviceContext context = DeviceContext2D;
            context.CheckState();
            ulong tag1, tag2;
            if (rb != null)
                ((ID2D1DeviceContext)rb.RenderTarget).EndDraw(out tag1, out tag2);
            DeviceContext2D = Paint?.DeviceContext2D;
            context.ReleaseDCResourcesInternal();
        }

        #region TextCalculation
        protected internal override void IncrementTextCalculationCount()
        {
            base.IncrementTextCalculationCount();
            DirectXPaint paint = Paint;
            if (paint != null)
                paint.IncrementTextCalculationCount();
        }

        protected internal override void DecrementTextCalculationCount()
        {
            base.DecrementTextCalculationCount();
            DirectXPaint paint = Paint;
            if (paint != null)
                paint.DecrementTextCalculationCount();
        }

        protected internal override void IncrementBitmapPaintingCount()
        {
            base.IncrementBitmapPaintingCount();
            var paint = Paint;
            if (paint != null)
                paint.IncrementBitmapPaintingCount();
        }

        protected internal override void DecrementBitmapPaintingCount()
        {
            base.DecrementBitmapPaintingCount();
            var paint = Paint;
            if (paint != null)
                paint.DecrementBitmapPaintingCount();
        }

        protected internal override bool IsInPaintMessage { get { return (Paint != null) && Paint.IsInPaintMessage; } }
        protected internal override void BeforePaintMessage()
        {
            DirectXPaint paint = Paint;
            if (paint != null)
                paint.BeforePaintMessage();
        }

        protected internal override void AfterPaintMessage()
        {
            DirectXPaint paint = Paint;
            if (paint != null)
                paint.AfterPaintMessage();
        }

        #endregion

        public override void UpdateContentFromParent(Control control)
        {
        }

        public override RenderOperationState EndRender(DirectXRenderArgs e)
        {
            DecrementRenderingCount();
            DirectXPaint paint = Paint;
            if (this.SuppressRender || paint == null || paint.SuppressRender || this.RenderingCount != 0 || paint.RenderingCount != 0)
            {
                return RenderOperationState.Busy;
            }
            LockCommitCounter--;
            if (IsInInvalidPaint)
            {
                IsInInvalidPaint = false;
                return RenderOperationState.Busy;
            }
            if (ShouldDrawToWicBitmap)
            {
                EndDrawToWicBitmap();
                return RenderOperationState.Ok;
            }
            try
            {
                Direct2DDeviceContext context = paint.DeviceContext2D;
                context.EndDraw();
                IsEmptyCompositionSurface = false;
                if (compSurface!=null) compSurface.EndDraw();
                OnRenderComplete();
                paint.Commit();
                context.SetTarget(paint.RenderTarget);
                ReleaseCompositionRenderTarget();
                context.ResetTransform();
                context.ResetContextOffset();
            }
            catch (Exception ex)
            {
                var ce = ex as COMException;
                if (ce != null)
                {
                    if (ShouldRecreateDevice((uint)ce.ErrorCode))
                        ReleaseDirectXResources();
                    else
                        TryDisableDirectXPaint();
                    return RenderOperationState.NotSupported;
                }
                if ((ex is AccessViolationException) || (ex is OutOfMemoryException))
                {
                    TryDisableDirectXPaint();
                    return RenderOperationState.NotSupported;
                }
                throw;
            }
            return RenderOperationState.Ok;
        }

        protected internal override void ReleaseDirectXResources()
        {
            DirectXPaint paint = Paint;
            if (paint != null)
                paint.ReleaseDirectXResources();
        }

        protected internal override bool RecreateDirectXDevice(bool forceRecreate)
        {
            DirectXProvider provider = FormClient?.DirectXProvider;
            if (provider != null)
            {
                provider.RecreateDirectXDeviceCore(false);
                if (forceRecreate)
                    provider.TryRecreateDirectXDeviceCore();
                return true;
            }
            else
            {
                return false; 
            }
        }

        protected internal override bool TryRecreateDirectXDeviceCore()
        {
            DirectXProvider provider = FormClient?.DirectXProvider;
            if (provider != null)
            {
                provider.TryRecreateDirectXDeviceCore();
                return true;
            }
            else
            {
                return false;
            }
        }

        public override void OnLocationChanged()
        {
            UpdateLayerPosition();
        }

        public override void OnSizeChanged()
        {
            SetViewPortSize(Owner.ClientSize);
            SetVisualClip();
            Commit();
        }

        public override void LockCommit()
        {
            DirectXPaint paint = Paint;
            if (paint != null)
                paint.LockCommit();
        }

        public override void UnlockCommit()
        {
            DirectXPaint paint = Paint;
            if (paint != null)
                paint.UnlockCommit();
        }

        void SetVisualClip()
        {
            D2D_RECT_F clipRect = new D2D_RECT_F(0, 0, ViewPortSize.Width, ViewPortSize.Height);
            compVisual.SetClip(ref clipRect);
        }

        [System.Security.SecuritySafeCritical]
        public override void OnHideWindow()
        {
            IsVisualShown = false;
            Parent?.DirectXProvider?.UnregisterCompositionChild(compVisual);
        }

        bool IsVisualShown { get; set; }
        public override void OnShowWindow()
        {
            UpdateParent();
            AddVisualWithZOrder();
            IsVisualShown = true;
        }
        
        protected internal override void OnZOrderChanged()
        {
            if (!IsVisualShown || CompositionVisual == null)
                return;
            Parent?.DirectXProvider?.UnregisterCompositionChild(CompositionVisual);
            AddVisualWithZOrder();
        }

        protected override void UpdateControlDeviceContextBackground(Rectangle bounds, IntPtr hdc)
        {
        }

        void AddVisualWithZOrder()
        {
            Control.ControlCollection items = Owner.Control?.Parent?.Controls;
            if (items == null)
                return;
            for (int i = items.IndexOf(Owner.Control) - 1; i >= 0; i--)
            {
                Control item = items[i];
                IDirectXClient client = DirectXProvider.GetDirectXClient(item);
                if (client != null && client.IsHandleCreated)
                {
                    Control control = client.Control;
                    if (control.Visible)
                    {
                        DirectXProvider provider = client.DirectXProvider;
                        if (provider.Enabled)
                        {
                            IDCompositionVisual visual = provider.DirectXPaint?.CompositionVisual;
                            if (visual == null)
                                return;
                            Parent?.DirectXProvider?.RegisterCompositionChild(compVisual, visual);
                            return;
                        }
                    }
                }
            }
            Parent?.DirectXProvider?.RegisterCompositionChild(compVisual, null);
        }

        [System.Security.SecuritySafeCritical]
        [CLSCompliant(false)]
        public override void CopyToDC(IntPtr hdcDest, Rectangle destRect, Rectangle srcRect)
        {
        }

        public void UpdateLayerPosition()
        {
            if (compVisual == null)
                return;
            Control c = Owner.Control;
            if (c == null)
                return;
            Point pt = c.Location;
            Control parent = c.Parent;
            if ((parent != null) && parent.IsHandleCreated && (parent.ClientSize != parent.Size))
            {
                Drawing.Helpers.NativeMethods.RECT rec = new Drawing.Helpers.NativeMethods.RECT();
                Point p = parent.PointToScreen(Point.Empty);
                Drawing.Helpers.NativeMethods.GetWindowRect(parent.Handle, ref rec);
                pt.X += p.X - rec.Left;
                pt.Y += p.Y - rec.Top;
            }
            compVisual.SetOffsetX(((float)pt.X));
            compVisual.SetOffsetY(((float)pt.Y));
            var paint = Paint;
            if ((paint != null) && paint.IsInPainting)
            {
                paint.Commit();
            }
        }

        protected override RenderOperationState InitializeCore()
        {
            DirectXPaint paint = Paint;
            if (paint == null)
                return RenderOperationState.NotSupported;
            DeviceContext2D = paint.DeviceContext2D;
            paint.CompositionDevice.CreateVisual(out compVisual);
            SetVisualClip();
            UpdateLayerPosition();
            SetVisual(compVisual);
            CreateVisualSurface();
            AddVisualWithZOrder();
            Commit();
            return RenderOperationState.Ok;
        }

        [System.Security.SecuritySafeCritical]
        public void Resize()
        {
            ReleaseCompositionRenderTarget();
            IDCompositionSurface prevSurface = compSurface;
            CreateVisualSurface();
            if (prevSurface != null)
                Marshal.ReleaseComObject(prevSurface);
        }

        [System.Security.SecuritySafeCritical]
        void ReleaseCompositionRenderTarget()
        {
            if (dxgiSurface != null)
            {
                Marshal.ReleaseComObject(dxgiSurface);
                dxgiSurface = null;
            }
            if (renderTarget != null)
            {
                Marshal.ReleaseComObject(renderTarget);
                renderTarget = null;
            }
        }

        [System.Security.SecuritySafeCritical]
        void ReleaseBuffer()
        {
            if (compSurface != null)
            {
                Marshal.ReleaseComObject(compSurface);
                compSurface = null;
            }
            ReleaseCompositionRenderTarget();
        }

        [System.Security.SecuritySafeCritical]
        void CreateVisualSurface()
        {
            DirectXPaint paint = Paint;
            if (paint == null)
                return;
            paint.CompositionDevice.CreateSurface((uint)ViewPortSize.Width, (uint)ViewPortSize.Height , DXGI_FORMAT.B8G8R8A8_UNORM , DXGI_ALPHA_MODE.PREMULTIPLIED, out compSurface);
            compVisual.SetContent(compSurface);
            BackBufferSize = ViewPortSize;
            IsEmptyCompositionSurface = true;
        }
        [System.Security.SecuritySafeCritical]
        public override void Dispose()
        {
            DeviceContext2D = null;
            if (compVisual != null)
            {
                IDCompositionVisual visual = compVisual;
                IDirectXClient parent = Parent;
                compVisual = null;
                if (parent is XtraEditors.DirectXFormBase)
                    ((XtraEditors.DirectXFormBase)parent).UnregisterCompositionChild(visual);
                else if (parent != null)
                    parent.DirectXProvider?.UnregisterCompositionChild(visual);
                Marshal.ReleaseComObject(visual);
            }
            base.Dispose();
            ReleaseBuffer();
        }
    }
#endif
}
