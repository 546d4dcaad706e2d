/*
 * Hosts one window's Direct2D rendering and controls its lifecycle and frame flow. Initialize
 * creates a DirectXPaint, or a DirectCompositionPaint when the hosting form already renders
 * through DirectX, and a failed first attempt disables the feature process-wide. Each frame is
 * bracketed by BeginDraw and EndDraw, which must be paired because both adjust a shared nesting
 * counter; only the outermost EndDraw presents, copies to GDI when needed and runs one queued
 * invalidate or refresh. Dirty rectangles, render locks and timer animations defer and batch
 * redraws. BeforeWndProc and AfterWndProc route window messages to the paint object, and
 * device-loss paths tear it down for later re-creation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.ComponentModel;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DirectXPaint.DirectComposition;

namespace CYMENEX.Utils.DirectXPaint {
    using CYMENEX.Utils.Drawing.Helpers;
    using CYMENEX.LookAndFeel;
    using CYMENEX.XtraEditors;
    using CYMENEX.Utils.Drawing.Animation;
    using CYMENEX.Utils.DPI;

    public class DirectXProvider : IDisposable, ISupportXtraAnimation {
        /// <summary>
        /// Process-wide switch: the first failed InitializeCore without DirectComposition sets it,
        /// after which SupportsDirectXPaint is false for every provider.
        /// </summary>
        internal static bool NotSupported = false;
        /// <summary>
        /// Process-wide counterpart of NotSupported for owners that use DirectComposition. It is
        /// set only when their first initialization fails.
        /// </summary>
        internal static bool DirectCompositionDisabled = false;
        /// <summary>
        /// Key objects that identify this provider's two timer animations in XtraAnimator, so a
        /// pending timer can be found and restarted instead of duplicated.
        /// </summary>
        readonly static object RedrawAnimationId = new object();
        readonly static object GdiDelayedRenderAnimationId = new object();

        private static DefaultBoolean useDirectXPaint = DefaultBoolean.Default;
        private static bool advancedTitlePaintingDisabled = false;

        private IDirectXClient owner;
        /// <summary>
        /// Tri-state: null means not yet attempted or reset, true means running, false means
        /// unsupported or disabled. Initialize and DisableDirectXPaint branch on the null case
        /// separately.
        /// </summary>
        private bool? enabled;
        private GraphicsInfo gInfo;
        private CachedGraphicsInfo graphicsInfo;
        /// <summary>
        /// BeginDraw/EndDraw nesting depth. IsInRender reads it, and EndDraw finishes the frame
        /// only when it drops back to zero.
        /// </summary>
        private int renderingCount;
        /// <summary>
        /// Set when Render is refused because rendering is locked. The last matching
        /// UnlockDirectXRendering then performs the deferred render.
        /// </summary>
        private bool shouldRedraw;
        /// <summary>
        /// Lock depth used by Lock/Unlock/CancelDirectXRendering. Render defers only when it is
        /// above zero and the owner has a scroller.
        /// </summary>
        internal int lockDirectXRender;
        private bool isInInitialize;
        /// <summary>
        /// Set by TurnToStateReset. CheckDirectXPaint reinitializes only while this is true.
        /// </summary>
        private bool shouldRecreateDirectXDevice;
        private DefaultBoolean useDirectComposition = DefaultBoolean.Default;
        /// <summary>
        /// Snapshot of the front buffer taken when a sizer line is first shown. The inverted line
        /// is cut from it, so it must be released through DestroyBackBufferCopy.
        /// </summary>
        ID2D1Image backBufferCopy;
        Point linePoint1, linePoint2;
        bool shouldDrawLine;
        public bool AllowInternalInitialize { get; set; } = true;
        bool allowUseBufferedGraphics = true;
        bool supportsDirectXPaint = true;
        private ImageHashFunctionType imageHashFunctionType = ImageHashFunctionType.Standard;

        public DirectXProvider(IDirectXClient owner) {
            UseGdiCompatibleFont = true;
            this.owner = owner;
            this.PostRenderAction = PostRenderAction.None;
        }
        public IDirectXClient Owner { get { return owner; } }
        /// <summary>
        /// Only true after a successful Initialize; null and false both read as disabled.
        /// </summary>
        public bool Enabled { get { return enabled == true; } }

        public bool Initialized {
            get {
                // Design-mode owners never count as initialized, even if a paint object exists.
                if(Owner == null || Owner.IsDesignMode) return false;
                return DirectXPaint != null && DirectXPaint.IsInitialized;
            }
        }

        public GraphicsInfo GInfo { get { return gInfo; } }
        CachedGraphicsInfo GraphicsInfo { get { return graphicsInfo; } }
        internal bool IsInRender {
            get { return renderingCount > 0; }
        }

        internal bool IsInTextCalculation {
            get { return DirectXPaint != null && DirectXPaint.IsInTextCalculation; }
        }

        public PaintEventArgs CreatePaintEventArgs(Graphics g, Rectangle clipRect) {
            // A dirty buffer has to be redrawn whole, so the requested clip is widened to the full
            // viewport.
            if(Initialized && DirectXPaint.IsDirtyBuffer)
                clipRect = new Rectangle(Point.Empty, DirectXPaint.ViewPortSize);
            return new PaintEventArgs(g, clipRect);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsInForcedPaint {
            get { return DirectXPaint != null && DirectXPaint.IsInPaintMessage; }
        }

        List<Rectangle> dirtyRects = new List<Rectangle>();
        bool isDisposed;

        public void LockDirectXRendering() {
            lockDirectXRender++;
        }

        public void UnlockDirectXRendering() {
            UnlockDirectXRendering(false);
        }

        /// <summary>
        /// Lock counting never goes below zero. The redraw deferred by Render happens only when
        /// this call brings the count to zero. With delayedInvalidate it is queued on the redraw
        /// timer over the whole client area; otherwise it renders now.
        /// </summary>
        public void UnlockDirectXRendering(bool delayedInvalidate) {
            if(lockDirectXRender > 0) lockDirectXRender--;
            if(lockDirectXRender == 0 && shouldRedraw) {
                shouldRedraw = false;
                if(delayedInvalidate) {
                    DelayedInvalidate(new Rectangle(Point.Empty, Owner.ClientSize));
                    return;
                }
                Render();
            }
        }

        /// <summary>
        /// Drops one lock level like UnlockDirectXRendering but discards any deferred redraw
        /// instead of performing it.
        /// </summary>
        public void CancelDirectXRendering() {
            if(lockDirectXRender > 0) lockDirectXRender--;
            if(lockDirectXRender == 0) {
                shouldRedraw = false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ForceUpdateChildControlRegion(Control childControl) {
            // Render returns false only when it was deferred by a lock. In that case the child's
            // bounds are still pushed through RenderCore, with the dirty rect set, so the child
            // region is updated now.
            if(childControl == null || Render()) return;
            RenderCore(childControl.Bounds, true);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool Render() {
            // Starts from the full client area. A scroller may shrink it to the part that needs
            // repainting after a scroll.
            Rectangle clipRect = new Rectangle(Point.Empty, Owner.ClientSize);
            DirectXScroller scroller = Owner.GetDirectXScroller();
            if(scroller != null) {
                // While locked, the pending scroll is discarded and a full redraw is remembered
                // for the unlock, rather than painting a partial state.
                if(lockDirectXRender > 0) {
                    scroller.ResetScrollInfo();
                    shouldRedraw = true;
                    return false;
                }
                clipRect = scroller.GetClipRectangle(clipRect);
                if(DirectXPaint != null) {
                    clipRect = DirectXPaint.CheckClipRectangle(clipRect);
                }
            }
            RenderCore(clipRect, false);
            // Anything queued through Invalidate is covered by this render, so the queue is
            // emptied.
            DirtyRects.Clear();
            return true;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RenderCore(Rectangle clipRect, bool setDirtyRect, Graphics g = null) {
            // Painting from a worker thread is not attempted here; a GDI invalidate makes the UI
            // thread paint later.
            if(!Owner.IsHandleCreated) return;
            if(Owner.InvokeRequired) {
                Owner.GdipInvalidate();
                return;
            }
            Size viewPortSize = Owner.ClientSize;
            Rectangle clientBounds = new Rectangle(Point.Empty, viewPortSize);
            // Clip is trimmed to the client area. A rectangle fully outside it, or an empty
            // client, ends the call without painting.
            clipRect.Intersect(clientBounds);
            if(clipRect.Width <= 0 || clipRect.Height <= 0) return;
            // A paint already running inside WM_PAINT is not re-entered; a post-render invalidate
            // is queued instead and runs once the current frame ends.
            if(IsInForcedPaint) {
                SetDelayedInvalidate();
                return;
            }
            DirectXPaint?.SetViewPortSize(viewPortSize);
            // BeforePaintMessage and AfterPaintMessage bracket the owner's paint; the finally
            // block makes sure the After call runs even when painting throws.
            DirectXPaint?.BeforePaintMessage();
            bool disposeG = false;
            try {
                // A caller-supplied Graphics stays owned by the caller; only one created here is
                // disposed.
                if(g == null) {
                    g = Owner.CreateGraphics();
                    disposeG = true;
                }
                if(setDirtyRect) SetDirtyRect(clipRect);
                PaintEventArgs e = CreatePaintEventArgs(g, clipRect);
                Owner.ProcessDirectXPaint(e);
            } finally {
                if(disposeG) g.Dispose();
                DirectXPaint?.AfterPaintMessage();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RenderDirtyRects(Graphics g = null) {
            if(DirtyRects.Count == 0 || DirectXPaint == null) return;
            Rectangle clipRect;
            // With a dirty buffer, individual rectangles do not matter and the whole client is
            // repainted. Otherwise their union is painted, e.g. (0,0,10,10) and (50,50,10,10) give
            // (0,0,60,60).
            if(DirectXPaint.IsDirtyBuffer) {
                clipRect = new Rectangle(Point.Empty, Owner.ClientSize);
            } else {
                clipRect = DirtyRects[0];
                for(int i = 0; i < DirtyRects.Count; i++) {
                    clipRect = Rectangle.Union(clipRect, DirtyRects[i]);
                }
            }
            if(clipRect != Rectangle.Empty) {
                RenderCore(clipRect, true, g);
            }
            // The queue is cleared even when the union was empty and nothing was drawn.
            DirtyRects.Clear();
        }

        protected internal List<Rectangle> DirtyRects {
            get { return dirtyRects; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Invalidate(Rectangle bounds) {
            // Only queues the area; nothing is drawn until RenderDirtyRects runs, directly or from
            // the redraw timer.
            DirtyRects.Add(bounds);
        }

        public RenderOperationState BeginDraw(GraphicsCache cache) {
            return BeginDraw(new DirectXRenderArgs() { Cache = cache });
        }

        public RenderOperationState BeginDraw(DirectXRenderArgs e) {
            // During initialization, or when internal initialization is off, the call still counts
            // as a nesting level so the matching EndDraw stays balanced, but nothing is drawn.
            if(isInInitialize || !AllowInternalInitialize) {
                renderingCount++;
                DirectXPaint?.IncrementRenderingCount();
                return RenderOperationState.Busy;
            }
            // Recreates the device first if a reset was requested since the last frame.
            CheckDirectXPaint();
            renderingCount++;
            if(!Initialized) {
                DirectXPaint?.IncrementRenderingCount();
                // Not initialized: the caller should fall back to GDI. The counter was still
                // incremented, so EndDraw must still be called.
                return RenderOperationState.NotSupported;
            }
            e.Cache.EnableDirectXPaint(DirectXPaint);
            var state = DirectXPaint.StartRender(e);
            // An invalid start is reported to the caller as Busy; no clip, scroll or composition
            // setup is done for it.
            if(state == RenderOperationState.Invalid)
                return RenderOperationState.Busy;
            if(state != RenderOperationState.Busy) {
                SetClipBounds(e.Cache);
                UpdateScrollInfo(e.Cache);
                if(e.Offset != null) {
                    e.Cache.SetOffsetEx(e.Offset.Value);
                }
                // Keeps the target Graphics and offset so the outermost EndDraw can copy the
                // finished region back to GDI.
                graphicsInfo = new CachedGraphicsInfo(e.Cache.Graphics, e.Cache.OffsetEx);
                ISupportDirectComposition comp
                    = Owner as ISupportDirectComposition
                    ?? Owner.Control as ISupportDirectComposition;
                if(comp != null && comp.CompositionEnabled) {
                    Color color = GetAcrylicBackColor(comp);
                    // When the acrylic back colour changes during a partial redraw, this frame is
                    // abandoned as Busy and a full refresh is requested, so old and new colours
                    // never mix on screen. The first colour set, from Empty, never triggers this.
                    if(AcrylicBackColor != color) {
                        bool needRefresh = (AcrylicBackColor != Color.Empty)
                            && (DirectXPaint.DeviceContext2D.DirtyRect != new RectangleF(Point.Empty, DirectXPaint.ViewPortSize));
                        AcrylicBackColor = color;
                        if(needRefresh) {
                            PostRenderAction = PostRenderAction.Refresh;
                            return RenderOperationState.Busy;
                        }
                    }
                    // The composition surface is cleared to the back colour on a full redraw or
                    // whenever the paint arguments carry a non-empty clip.
                    if(DirectXPaint.ShouldRedrawFullBounds || e.Cache.PaintArgs.ClipRectangle != Rectangle.Empty)
                        DirectXPaint.Clear(color);
                }
            } else {
                // StartRender reported Busy: a later invalidate is queued and the current Direct2D
                // content is copied to GDI so the window is not left blank.
                ProcessBrokenMessageLoop(e.Cache);
            }
            return state;
        }
        public void UpdateContentFromParent(Control control) {
            if(!Enabled) return;
            DirectXPaint?.UpdateContentFromParent(control);
        }
        /// <summary>
        /// Finds the layer colour that, combined with the acrylic tint, approximates the skin back
        /// colour. Channels satisfy colour.R·colour.A + r·a ≈ 255·target.R, where a scales the
        /// remaining layer alpha. Example: tint alpha 100, layer alpha 200, tint R 50, target R 200
        /// give a = 25500/155 = 164 and r = (51000−5000)/164 = 280. Because 280 exceeds 255, all
        /// channels are divided by k = 280/255, bringing r to 255, and every result is clamped to
        /// 0–255.
        /// </summary>
        private Color GetAcrylicBackColor(ISupportDirectComposition compOwner) {
            Color color = DCompositionSettings.AcrylicColor;
            Color target = compOwner.GetSkinBackColor();
            int alpha = (compOwner as IDirectCompositionLayerAlphaProvider)?.LayerAlpha ?? DCompositionSettings.DCompositionLayerAlpha;
            int a = (255 * (alpha - color.A)) / (255 - color.A);
            float cAlpha = color.A;
            int r = (int)((255 * target.R - color.R * cAlpha) / a);
            int g = (int)((255 * target.G - color.G * cAlpha) / a);
            int b = (int)((255 * target.B - color.B * cAlpha) / a);
            float k = (float)Math.Max(Math.Max(r, g), b) / 255;
            if(k > 1) {
                r = (int)(r / k);
                g = (int)(g / k);
                b = (int)(b / k);
            }
            return Color.FromArgb(
                Math.Max(0, Math.Min(255, a)),
                Math.Max(0, Math.Min(255, r)),
                Math.Max(0, Math.Min(255, g)),
                Math.Max(0, Math.Min(255, b)));
        }

        Color AcrylicBackColor { get; set; }

        public void EnableDirectComposition() {
            this.useDirectComposition = DefaultBoolean.True;
        }

        /// <summary>
        /// An explicit EnableDirectComposition call always wins. Otherwise the owner, or its
        /// control, must implement ISupportDirectComposition and currently have composition
        /// enabled.
        /// </summary>
        bool UseDirectComposition {
            get {
                if (this.useDirectComposition == DefaultBoolean.True) {
                    return true; // forced
                }
                if(Owner == null)
                    return false;
                ISupportDirectComposition comp
                    = Owner as ISupportDirectComposition
                    ?? Owner.Control as ISupportDirectComposition;
                return comp != null && comp.CompositionEnabled;
            }
        }
        protected bool IsTopMostTarget { get; set; }
        public int IncrementalTabStop { get; set; }
        public bool UseGdiCompatibleFont { get; set; }
        /// <summary>
        /// Runs Initialize only after TurnToStateReset has requested it. The isInInitialize flag
        /// stops re-entry from paint calls made during initialization.
        /// </summary>
        public void CheckDirectXPaint() {
            if(isInInitialize || !shouldRecreateDirectXDevice || !AllowInternalInitialize) return;
            isInInitialize = true;
            try {
                Initialize();
            } finally {
                isInInitialize = false;
            }
        }

        public void SetDirtyRect(RectangleF rect) {
            CheckDirectXPaint();
            if(Initialized) {
                DirectXPaint.SetDirtyRect(rect);
            }
        }

        /// <summary>
        /// Returns null when DirectX could not be initialized, so callers must be ready to render
        /// the bitmap another way.
        /// </summary>
        public Bitmap DrawToBitmap(Size size, Point offset, System.Action<GraphicsCache> paint, ScaleHelper scaleDPI) {
            CheckDirectXPaint();
            if(!Initialized) return null;
            return DirectXPaint.DrawToBitmap(size, offset, paint, scaleDPI);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DrawControlBackground(Control control, Rectangle bounds, ISkinProvider provider) {
            Image bkImage = control?.BackgroundImage;
            DrawControlBackground(control, bounds, bkImage, provider);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DrawControlBackground(Control control, Rectangle bounds, Image backgroundImage, ISkinProvider provider) {
            if(!Initialized) return;
            Color color = LookAndFeelHelper.GetTransparentBackColor(provider, control);
            // The control here is dereferenced without the null check used by the overload above.
            DirectXPaint.DrawControlBackground(color, backgroundImage, control.BackgroundImageLayout, bounds);
        }

        /// <summary>
        /// Repeated calls with the same points while the line is visible do nothing. The front
        /// buffer is captured once and reused for every move until the line is hidden with a
        /// redraw.
        /// </summary>
        public void ShowSizerLine(Point p1, Point p2) {
            if(!Initialized) return;
            if(p1 == linePoint1 && p2 == linePoint2 && shouldDrawLine) return;
            try {
                if(backBufferCopy == null)
                    backBufferCopy = DirectXPaint.DrawFrontBufferToDirectXBitmap();
                linePoint1 = p1;
                linePoint2 = p2;
                shouldDrawLine = true;
                Render();
            } catch(COMException ex) {
                // For the three HRESULTs treated as device loss by ShouldRecreateDevice, Direct2D
                // resources are released so they can be rebuilt. Any other COM error is rethrown.
                if(ShouldRecreateDevice(ex.ErrorCode) && DirectXPaint != null) {
                    DirectXPaint.ReleaseDirectXResources();
                } else
                    throw;
            }
        }

        /// <summary>
        /// Without shouldRedraw the line only stops being drawn on later frames, and the
        /// back-buffer snapshot is kept.
        /// </summary>
        public void HideSizerLine(bool shouldRedraw) {
            if(!Initialized || !shouldDrawLine) return;
            shouldDrawLine = false;
            if(shouldRedraw) {
                DestroyBackBufferCopy();
                Render();
            }
        }

        [SecuritySafeCritical]
        void DestroyBackBufferCopy() {
            if(backBufferCopy != null) {
                Marshal.ReleaseComObject(backBufferCopy);
                backBufferCopy = null;
            }
        }

        [SecuritySafeCritical]
        void DrawSizerLine() {
            ID2D1Image image = CreateInvertedBuffer();
            if(image == null) return;
            D2D_POINT_2F dest = new D2D_POINT_2F(linePoint1.X, linePoint1.Y);
            D2D_RECT_F srcRect = GetResizeLineBounds(linePoint1, linePoint2);
            DirectXPaint.DeviceContext2D.DrawImage(
                image, dest, srcRect,
                D2D1_INTERPOLATION_MODE.NEAREST_NEIGHBOR, D2D1_COMPOSITE_MODE.SOURCE_OVER);
            Marshal.ReleaseComObject(image);
        }


        /// <summary>
        /// The four values are built as pt1.X, pt1.Y, pt2.X, pt2.Y. A vertical line (equal X) gets
        /// its third value widened by 2×DPI scale, and a horizontal one its fourth. Example: scale
        /// 1.5, pt1 (100,10), pt2 (100,300) give (100,10,103,300).
        /// </summary>
        D2D_RECT_F GetResizeLineBounds(Point pt1, Point pt2) {
            float width = pt2.X, height = pt2.Y;
            if(pt1.X == pt2.X) width += (2 * DpiProvider.Default.DpiScaleFactor);
            if(pt1.Y == pt2.Y) height += (2 * DpiProvider.Default.DpiScaleFactor);
            return new D2D_RECT_F(pt1.X, pt1.Y, width, height);
        }

        [SecuritySafeCritical]
        ID2D1Image CreateInvertedBuffer() {
            if(backBufferCopy == null) return null;
            bool allowDispose;
            var image = DirectXPaint.GetColorMatrixEffect(backBufferCopy, ImageColorizer.GetInvertColorMatrix(), false, out allowDispose);
            // Only an image that the caller may release is returned, because DrawSizerLine always
            // releases what it receives.
            if(!allowDispose) return null;
            return image;
        }

        void SetClipBounds(GraphicsCache cache) {
            Rectangle clipBounds = cache.PaintArgs.ClipRectangle;
            // The same clip goes to Direct2D's dirty rect and the GDI clip, keeping both layers on
            // the same area.
            DirectXPaint.SetDirtyRect(clipBounds);
            cache.ClipInfo.SetClip(clipBounds);
        }

        void UpdateScrollInfo(GraphicsCache cache) {
            // A full redraw makes scrolling optimisations pointless, so scroll info is dropped.
            if(DirectXPaint.ShouldRedrawFullBounds) {
                DirectXPaint.ScrollInfo = null;
                return;
            }
            DirectXScrollInfo scrollInfo = GetScrollInfo();
            if(scrollInfo != null) {
                Rectangle scrollBounds = scrollInfo.Bounds;
                Point offset = scrollInfo.Offset;
                // The part of the scrollable area that keeps valid content after the shift is
                // excluded from the clip. Example: bounds height 100 scrolled by Y = 10 excludes
                // rows 10–100 (height 90). A negative offset keeps Y and shrinks only the height.
                // Only one axis is handled, vertical first.
                if(offset.Y != 0) {
                    if(offset.Y > 0) scrollBounds.Y += offset.Y;
                    scrollBounds.Height = Math.Max(0, scrollBounds.Height - Math.Abs(offset.Y));
                } else if(offset.X != 0) {
                    if(offset.X > 0) scrollBounds.X += offset.X;
                    scrollBounds.Width = Math.Max(0, scrollBounds.Width - Math.Abs(offset.X));
                }
                cache.Graphics.ExcludeClip(scrollBounds);
            }
            DirectXPaint.ScrollInfo = scrollInfo;
        }

        protected internal DirectXScrollInfo GetScrollInfo() {
            DirectXScroller scroller = Owner.GetDirectXScroller();
            // No scroll info is built when there is no scroller, no offset or no dirty list.
            if(scroller == null || scroller.Offset.IsEmpty || scroller.DirtyRects == null)
                return null;
            return new DirectXScrollInfo() {
                Bounds = scroller.ScrollableBounds,
                DirtyBounds = scroller.DirtyRects,
                Offset = scroller.Offset,
                ExtraDirtyRect = scroller.ExtraDirtyRect
            };
        }

        private void ResetScroller() {
            if(Owner == null) return;
            DirectXScroller scroller = Owner.GetDirectXScroller();
            if(scroller != null)
                scroller.ResetScrollInfo();
        }

        public void EndDraw() {
            EndDraw(null);
        }

        public void RemoveImageFromCache(Image image) {
            if(DirectXPaint == null) return;
            DirectXPaint.RemoveImageFromCache(image);
        }

        public void EndDraw(DirectXRenderArgs e) {
            // Extra EndDraw calls beyond BeginDraw are ignored. Nested levels, uninitialized or
            // text-measuring states only decrement the paint's counter; the frame is finished by
            // the outermost call alone.
            if(renderingCount == 0) return;
            renderingCount--;
            if(!Initialized || renderingCount > 0 || DirectXPaint.IsInTextCalculation || !AllowInternalInitialize) {
                DirectXPaint?.DecrementRenderingCount();
                return;
            }
            if(shouldDrawLine)
                DrawSizerLine();
            RenderOperationState result = DirectXPaint.EndRender(e);
            // The GDI copy runs only for a successful frame that has captured target info, which
            // is disposed afterwards.
            if(result == RenderOperationState.Ok && GraphicsInfo != null) {
                RenderRegionToGraphics(GraphicsInfo.Graphics, GraphicsInfo.Offset, GraphicsInfo.ClipBounds);
                GraphicsInfo.Dispose();
            }
            // After presenting, scroll state is consumed and any queued invalidate or refresh is
            // run.
            ResetScroller();
            CheckMessageLoopStatus();
            // A NotSupported result from EndRender is treated as device trouble and starts device
            // recovery.
            if(result == RenderOperationState.NotSupported) {
                TryRecreateDirectXDeviceCore();
            }
        }

        protected internal virtual void TryRecreateDirectXDeviceCore() {
            // The paint object gets the first chance to rebuild its own device. Only if that fails
            // is the whole provider reset for re-creation on the next frame.
            if(DirectXPaint != null && DirectXPaint.TryRecreateDirectXDeviceCore())
                return;
            TurnToStateReset();
        }

        public bool ShouldRecreateDevice(int errorCode) {
            uint uErrorCode = (uint)errorCode;
            return uErrorCode == 0x887A0007u ||
                uErrorCode == 0x887A0005u ||
                uErrorCode == 0x8899000Cu;
        }

        PostRenderAction PostRenderAction { get; set; }
        public bool AllowUseBufferedGraphics {
            get { return allowUseBufferedGraphics; }
            set {
                // Setting the same value again is a no-op. Turning the option off releases any
                // buffered graphics already held by the paint object.
                if(AllowUseBufferedGraphics == value) return;
                allowUseBufferedGraphics = value;
                if(!allowUseBufferedGraphics) {
                    DirectXPaint?.DisposeBufferedGraphics();
                }
            }
        }

        void ProcessBrokenMessageLoop(GraphicsCache cache) {
            SetDelayedInvalidate();
            Graphics g = cache.Graphics;
            if(g == null) return;
            RenderRegionToGraphics(g, cache.OffsetEx, g.ClipBounds);
        }

        protected internal void SetDelayedInvalidate() {
            PostRenderAction = PostRenderAction.Invalidate;
        }

        void CheckMessageLoopStatus() {
            // Consumes the queued action exactly once: it is cleared before invalidating so a
            // repaint triggered here can queue a new one. Refresh also forces a synchronous Update
            // of the control.
            if(PostRenderAction == PostRenderAction.None) return;
            PostRenderAction postRenderAction = PostRenderAction;
            PostRenderAction = PostRenderAction.None;
            Owner.GdipInvalidate();
            if(postRenderAction == PostRenderAction.Refresh) {
                Owner.Control?.Update();
            }
        }

        protected virtual void RenderRegionToGraphics(Graphics g, Point offset, RectangleF clipBounds) {
            // The copy to GDI is skipped when the offset is empty or when a composition surface
            // presents the content.
            if(g == null || offset == Point.Empty || CompositionModeEnabled) return;
            Rectangle clipRect = Rectangle.Round(clipBounds);
            RenderToGraphicsCore(g, clipRect, clipRect);
        }

        private void RenderToGraphicsCore(Graphics g, Rectangle destRect, Rectangle srcRect) {
            // The HDC is always released in finally; the Graphics cannot be used while the HDC is
            // held.
            IntPtr hdc = g.GetHdc();
            try {
                DirectXPaint.CopyToDC(hdc, destRect, srcRect);
            } finally {
                g.ReleaseHdc(hdc);
            }
        }

        public void CopyToDC(IntPtr handle, Rectangle bounds) {
            if(DirectXPaint == null) return;
            DirectXPaint.CopyToDC(handle, bounds);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ForceUpdateGraphics() {
            Control control = Owner.Control;
            DirectXPaint directXPaint = DirectXPaint;
            if(control == null || !control.IsHandleCreated || directXPaint == null) return;
            // A pending GDI delayed-render timer is cancelled because the content is copied to the
            // window right now.
            BaseAnimationInfo animInfo = XtraAnimator.Current.Get(this, GdiDelayedRenderAnimationId);
            if(animInfo != null) {
                XtraAnimator.Current.Animations.Remove(animInfo);
            }
            directXPaint.ResetDirtyGraphicsRegion();
            directXPaint.CopyToDC(control.Handle, new Rectangle(Point.Empty, control.Size));
        }

        public void RenderToBitmap(Bitmap bitmap, Rectangle targetBounds) {
            if(bitmap == null || targetBounds.Width <= 0 || targetBounds.Height <= 0)
                return;
            using(Graphics g = Graphics.FromImage(bitmap))
            {
                // The source area starts at the top-left of the Direct2D surface, with the
                // target's size; the destination is targetBounds in the bitmap.
                Rectangle clipRect = new Rectangle(Point.Empty, targetBounds.Size);
                RenderToGraphicsCore(g, targetBounds, clipRect);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateLightPosition(bool enabled, Point position) {
            if(DirectXPaint == null || Owner == null) return;
            // The paint reports the area the light change affects, which is queued and repainted
            // at once.
            Rectangle bounds = DirectXPaint.UpdateLightPosition(enabled, position);
            Invalidate(bounds);
            RenderDirtyRects();
        }

        public DirectXPaint DirectXPaint { get { return directXPaint; } }
        DirectXPaint directXPaint;

        /// <summary>
        /// Weak references, so registered composition visuals are not kept alive by this list.
        /// </summary>
        List<System.WeakReference<IDCompositionVisual>> compositionChildren;

        [SecuritySafeCritical]
        internal void RegisterCompositionChild(IDCompositionVisual child,IDCompositionVisual reference = null) {
            // The list is created lazily on the first non-null child. A null child is not stored,
            // but may still be passed as a reference position.
            if(compositionChildren == null && child != null)
                compositionChildren = new List<WeakReference<IDCompositionVisual>>();
            if(child != null) {
                compositionChildren.Add(new WeakReference<IDCompositionVisual>(child));
                DirectXPaint?.CompositionVisual?.AddVisual(child, false, reference);
            }
        }
        [SecuritySafeCritical]
        internal void UnregisterCompositionChild(IDCompositionVisual child) {
            if(compositionChildren != null && child != null) {
                // Walks backwards so RemoveAt does not skip items. Entries whose target was
                // collected are pruned along with those matching the child.
                for(int i = compositionChildren.Count - 1; i >= 0; i--) {
                    IDCompositionVisual target;
                    if(!compositionChildren[i].TryGetTarget(out target) || target == child) {
                        compositionChildren.RemoveAt(i);
                    }
                }
            }
            DirectXPaint?.CompositionVisual?.RemoveVisual(child);
        }

        void ReleaseCompositionChildren() {
            if (compositionChildren == null) return;
            foreach(var item in compositionChildren) {
                IDCompositionVisual instance;
                if(!item.TryGetTarget(out instance) || instance != null) {
                    directXPaint.CompositionVisual.RemoveVisual(instance);
                }
            }
            // Clearing and nulling lets RegisterCompositionChild start a fresh list for the next
            // paint object.
            compositionChildren.Clear();
            compositionChildren = null;
        }

        protected internal virtual bool SupportsDirectXPaint {
            get {
                // Global disables and design mode come first. For composition, a zero or negative
                // client size also counts as unsupported, and a later Initialize call can succeed
                // once the size is positive.
                if(NotSupported || Owner.IsDesignMode) return false;
                if(UseDirectComposition) {
                    if(DirectCompositionDisabled) return false;
                    Size clientSize = Owner.ClientSize;
                    if(clientSize.Width <= 0 || clientSize.Height <= 0)
                        return false;
                }
                return supportsDirectXPaint;
            }
        }

        public RenderOperationState Initialize() {
            shouldRecreateDirectXDevice = false;
            // Already running: nothing to do. The reset flag is cleared first, either way.
            if(Enabled && DirectXPaint != null) return RenderOperationState.Ok;
            if(!SupportsDirectXPaint) {
                enabled = false;
                return RenderOperationState.NotSupported;
            }
            // When the virtual memory controller refuses a new device, the device manager is asked
            // to trim its list first.
            if(!DirectXVirtualMemoryController.AllowCreateDirectXDevice()) {
                DirectXDeviceManager.Default.TryClearList();
            }
            RenderOperationState result = InitializeCore();
            if(result == RenderOperationState.NotSupported) {
                // Only a first attempt (enabled still null) sets the process-wide flag. A retry
                // after reset or re-enable fails for this provider alone.
                if(!enabled.HasValue) {
                    if(UseDirectComposition) DirectCompositionDisabled = true;
                    else NotSupported = true;
                }
                enabled = false;
                DestroyDirectXPaint();
            } else {
                enabled = true;
                // A successful start turns off advanced title painting process-wide and registers
                // the provider with the device manager before notifying the owner.
                DisableAdvancedTitlePainting();
                DirectXDeviceManager.Default.Add(this);
                Owner.OnDirectXPaintEnabled();
            }
            // Any BeginDraw counts gathered before or during initialization are discarded.
            renderingCount = 0;
            return result;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DelayedInvalidate(Rectangle rect) {
            // The area is queued and the redraw timer restarted, so bursts of calls collapse into
            // one RenderDirtyRects.
            Invalidate(rect);
            RunTimerAnimationCore(RedrawAnimationId, OnTimerAnimation);
        }

        protected void OnTimerAnimation(BaseAnimationInfo animInfo) {
            XtraAnimator.Current.Animations.Remove(animInfo);
            if(Enabled && Owner != null)
                RenderDirtyRects();
        }

        internal void RunGdiDelayedRenderTimer() {
            RunTimerAnimationCore(GdiDelayedRenderAnimationId, OnGdiDelayedRenderAnimation);
        }

        protected void OnGdiDelayedRenderAnimation(BaseAnimationInfo animInfo) {
            // While a frame is being drawn the animation is left in place, so it fires again later
            // instead of running mid-frame.
            if(IsInRender) return;
            XtraAnimator.Current.Animations.Remove(animInfo);
            if(DirectXPaint != null)
                DirectXPaint.OnGdiDelayedRenderAnimation();
        }
        private void RunTimerAnimationCore(object animationId, CustomAnimationInvoker invoker) {
            // An existing timer is restarted rather than added again; a new one is created with
            // 100 as its interval argument.
            TimerAnimationInfo ai = XtraAnimator.Current.Get(this, animationId) as TimerAnimationInfo;
            if(ai != null)
                ai.Restart();
            else {
                ai = new TimerAnimationInfo(this, animationId, 100, invoker);
                XtraAnimator.Current.AddAnimation(ai);
            }
        }

        public bool IsInWmPrintClient {
            get { return DirectXPaint != null && DirectXPaint.IsInWmPrintClient; }
        }
        public static bool IsInDirectXForm(Control control) {
            Control parent = control?.Parent;
            if(parent == null) return false;
            IDirectXClient client = GetDirectXClient(parent);
            DirectXProvider provider = client?.DirectXProvider;
            // True only when the parent is a DirectX client whose provider renders through
            // composition.
            return provider != null && provider.CompositionModeEnabled;
        }
        public static IDirectXClient GetDirectXClient(Control control) {
            IDirectXClientProvider clientProvider = control as IDirectXClientProvider;
            if(clientProvider != null)
                return clientProvider.DirectXClient;
            return control as IDirectXClient;
        }

        Control ISupportXtraAnimation.OwnerControl { get { return null; } }

        bool ISupportXtraAnimation.CanAnimate { get { return true; } }
        RenderOperationState InitializeCore() {
            // A provider already marked disabled, or a system failing the Windows 7 check, is
            // rejected before any device work.
            if(enabled == false || !NativeVista.IsWindows7) return RenderOperationState.NotSupported;
            DirectXLogger.WriteLog(DirectXLogger.BeginInitMessage);
            directXPaint = CreateDirectXPaint();
            // Settings are copied onto the new paint object before its Initialize, since it may
            // read them there.
            directXPaint.ImageHashFunctionType = this.ImageHashFunctionType;
            directXPaint.UseDirectComposition = UseDirectComposition;
            directXPaint.UseGdiCompatibleFont = UseGdiCompatibleFont;
            directXPaint.IsTopMostTarget = IsTopMostTarget;
            directXPaint.TabWidth = IncrementalTabStop;
            directXPaint.SetViewPortSize(Owner.ClientSize);
            RenderOperationState result = directXPaint.Initialize();
            if(result == RenderOperationState.Ok) {
                // The shared GraphicsInfo cache is created once and reused across
                // re-initializations; it is only pointed at the new paint object.
                if(gInfo == null) gInfo = new GraphicsInfo();
                if(gInfo.Cache == null) gInfo.CreateCache();
                gInfo.Cache.EnableDirectXPaint(DirectXPaint);
                // A composition parent re-initializes its child controls so they can attach to its
                // surface.
                if(CompositionModeEnabled) {
                    CheckChildControlsCompositionMode();
                }
            }
            DirectXLogger.FinishLogging(result);
            return result;
        }

        public bool CompositionModeEnabled { get; protected set; }
        void CheckChildControlsCompositionMode() {
            Control.ControlCollection controls = Owner.Control.Controls;
            for(int i = 0; i < controls.Count; i++) {
                InitControlDirectX(controls[i]);
            }
        }

        static void InitControlDirectX(Control control) {
            // Controls without a window handle are skipped. A provider whose client exposes only a
            // lazy DirectX client is asked to create it through InitDirectXClient.
            if(!control.IsHandleCreated) return;
            IDirectXClient client;
            IDirectXClientProvider clientProvider = control as IDirectXClientProvider;
            if(clientProvider != null) {
                client = clientProvider.DirectXClient;
                if(client == null) {
                    IDirectXClientProviderEx clientProviderEx = clientProvider as IDirectXClientProviderEx;
                    if(clientProviderEx != null)
                        client = clientProviderEx.InitDirectXClient();
                }
            } else {
                client = control as IDirectXClient;
            }
            DirectXProvider provider = client?.DirectXProvider;
            if(provider == null || !provider.AllowInternalInitialize) return;
            // A running provider is reset first, so Initialize builds a new paint object that
            // picks up the current composition mode.
            if(provider.Enabled) provider.TurnToStateReset();
            provider.Initialize();
        }
        protected virtual DirectXPaint CreateDirectXPaint() {
            Control control = Owner.Control;
            if(control != null) {
                // Inside a form whose own provider is enabled, this control renders as a
                // composition child of that form and registers with its provider. Otherwise a
                // standalone paint object is created.
                DirectXFormBase form = control.FindForm() as DirectXFormBase;
                if(form != null && form.DirectXProvider.Enabled) {
                    CompositionModeEnabled = true;
                    DirectCompositionPaint result = new DirectCompositionPaint(Owner, form);
                    form.DirectXProvider.RegisterDirectXProvider(this);
                    return result;
                }
            }
            CompositionModeEnabled = false;
            return new DirectXPaint(Owner);
        }

        void ProcessWmShowWindow(IntPtr wParam) {
            // Only acts when a composition-mode window is being shown (non-zero wParam).
            if(!CompositionModeEnabled || wParam == IntPtr.Zero) return;
            Control control = Owner.Control;
            Form form = control?.FindForm();
            if(form == null) return;
            IDirectXClient client = form as IDirectXClient;
            // A non-DirectX host form cannot carry a composition child, so the whole control
            // subtree is reset to the untried state and may initialize again later.
            if(client == null) {
                ResetDirectXPaintState(Owner.Control);
                return;
            }
            CheckDirectXClientOwnerForm(client);
        }

        void ResetDirectXPaintStateCore() {
            DestroyDirectXPaint();
            // Null rather than false lets a later Initialize try again.
            enabled = null;
        }

        void ResetDirectXPaintState(Control control) {
            IDirectXClient client = GetDirectXClient(control);
            if(client == null) return;
            client.DirectXProvider?.ResetDirectXPaintStateCore();
            Control.ControlCollection controls = control.Controls;
            for(int i = 0; i < controls.Count; i++) {
                ResetDirectXPaintState(controls[i]);
            }
        }

        bool CheckDirectXClientOwnerForm(IDirectXClient parentForm) {
            DirectCompositionPaint currentForm = DirectXPaint as DirectCompositionPaint;
            // Reinitializes when the paint is not composition-based or belongs to another form,
            // e.g. after reparenting. Returns true when that happened.
            if(currentForm == null || parentForm != currentForm.FormClient) { //new OwnerForm
                DestroyDirectXPaint();
                Initialize();
                return true;
            }
            return false;
        }

        protected void OnShowWindow() {
            if(!Initialized) return;
            IDirectXClient parentClient = Owner.Control?.FindForm() as IDirectXClient;
            // After a reinitialization the new paint object needs no show notification.
            if(parentClient == null || CheckDirectXClientOwnerForm(parentClient))
                return;
            DirectXPaint.OnShowWindow();
        }

        void OnHideWindow() {
            DirectXPaint?.OnHideWindow();
        }

        public void OnSizeChanged() {
            if(Initialized) DirectXPaint.OnSizeChanged();
        }

        void OnZOrderChanged() {
            if(Initialized) DirectXPaint.OnZOrderChanged();
        }

        public bool BeforeWndProc(ref Message m) {
            // Returns true when the message was fully handled and default processing should be
            // skipped. WM_WINDOWPOSCHANGING only locks commits; the matching unlock comes in
            // AfterWndProc.
            if(!Initialized) return false;
            switch(m.Msg) {
                case 0x000F: // WM_PAINT
                    return DirectXPaint.ProcessWmPaint(m);
                case 0x0047: // WM_WINDOWPOSCHANGING
                    DirectXPaint.LockCommit();
                    return false;
                case 0x0318: // WM_PRINTCLIENT
                    ProcessWMPrintClient(m);
                    return true;
                default:
                    return false;
            }
        }

        [SecuritySafeCritical]
        bool ShouldInitDirectXCompositionPaint(Message m) {
            Control control = Owner?.Control;
            if(control == null) return false;
            if(m.Msg == 0x0047) {
                // An uninitialized control becomes eligible when it is shown inside a composition
                // form, through a WINDOWPOS with SWP_SHOWWINDOW or WM_SHOWWINDOW with a non-zero
                // wParam.
                if(IsInDirectXForm(control) &&
                    (((NativeMethods.WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.WINDOWPOS))).flags & (int)NativeMethods.SWP.SWP_SHOWWINDOW) != 0) {
                    return true;
                }
                return false;
            }
            if(m.Msg == 0x0018 && m.WParam != IntPtr.Zero && IsInDirectXForm(control)) {
                return true;
            }
            return false;
        }


        [SecuritySafeCritical]
        public void AfterWndProc(ref Message m) {
            if(!Initialized) {
                if(ShouldInitDirectXCompositionPaint(m)) {
                    InitControlDirectX(Owner.Control);
                }
                return;
            }
            switch(m.Msg) {
                case 0x0018: // WM_SHOWWINDOW
                    ProcessWmShowWindow(m.WParam);
                    break;
                case 0x0047:
                    // Each change reported in the WINDOWPOS flags is forwarded separately. The
                    // commit lock taken in BeforeWndProc is released at the end so all updates go
                    // out together.
                    int flags = (((NativeMethods.WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.WINDOWPOS))).flags);
                    // SWP_NOZORDER
                    if((flags & (int)NativeMethods.SWP.SWP_NOZORDER) == 0) {
                        OnZOrderChanged();
                    }
                    // SWP_NOSIZE
                    if((flags & (int)NativeMethods.SWP.SWP_NOSIZE) == 0) {
                        OnSizeChanged();
                        CheckClientControlsLocation();
                    }
                    // SWP_NOMOVE
                    if((flags & (int)NativeMethods.SWP.SWP_NOMOVE) == 0) {
                        OnLocationChanged();
                    }
                    // SWP_SHOWWINDOW
                    if((flags & (int)NativeMethods.SWP.SWP_SHOWWINDOW) != 0) {
                        OnShowWindow();
                    }
                    // SWP_HIDEWINDOW                    
                    if((flags & (int)NativeMethods.SWP.SWP_HIDEWINDOW) != 0) {
                        OnHideWindow();
                    }
                    DirectXPaint?.UnlockCommit();
                    break;
            }
        }

        void CheckClientControlsLocation() {
            if(!CompositionModeEnabled) return;
            Control control = Owner.Control;
            DirectXPaint directXPaint = DirectXPaint;
            // Child locations are refreshed only when a non-client area exists (client size
            // differs from window size), under a single commit lock.
            if(control.ClientSize == control.Size || directXPaint == null) return;
            directXPaint.LockCommit();
            try {
                Control.ControlCollection controls = control.Controls;
                for(int i = 0; i < controls.Count; i++) {
                    GetDirectXClient(controls[i])?.DirectXProvider?.OnLocationChanged();
                }
            } finally {
                directXPaint.UnlockCommit();
            }
        }

        public void OnLocationChanged() {
            if(Initialized) DirectXPaint.OnLocationChanged();
        }

        public bool ProcessWMPrintClient(Message msg) {
            // Handled only for WM_PRINTCLIENT with a device context in wParam, an initialized
            // provider and a non-empty client area.
            if(msg.Msg != 0x0318 || !Enabled || !Initialized || msg.WParam == IntPtr.Zero || (Owner.ClientSize.Width <= 0 || Owner.ClientSize.Height <= 0))
                return false;
            DirectXPaint?.ProcessWmPrintClient(msg);
            return true;
        }

        public void LockRenderToGraphics() {
            if(DirectXPaint != null)
                DirectXPaint.AllowRenderToGraphics = false;
        }
        public void UnlockRenderToGraphics() {
            if(DirectXPaint == null) return;
            // Re-enabling immediately draws the front buffer, so output skipped while locked is
            // shown now.
            DirectXPaint.AllowRenderToGraphics = true;
            DirectXPaint.RenderFrontBufferToGraphics();
        }

        public void RenderFrontBufferToGraphics() {
            if(DirectXPaint != null) DirectXPaint.RenderFrontBufferToGraphics();
        }

        public static DefaultBoolean UseDirectXPaint { get { return useDirectXPaint; } }
        internal static bool AdvancedTitlePaintingDisabled { get { return advancedTitlePaintingDisabled; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void DisableAdvancedTitlePainting() {
            advancedTitlePaintingDisabled = true;
        }
        public static void ForceDirectXPaint() {
            useDirectXPaint = DefaultBoolean.True;
            DisableAdvancedTitlePainting();
        }

        public void DisableDirectXPaint() {
            supportsDirectXPaint = false;
            // Future initialization is always blocked. If it had never been attempted, marking it
            // disabled is enough and the handle is left alone; a running provider releases
            // resources and its window handle is recreated.
            if(enabled == false || owner == null) return;
            if(!IsDisposed) {
                if(!enabled.HasValue) {
                    enabled = false;
                    return;
                }
                owner.ReleaseDirectXResources();
                DestroyDirectXPaintInternal();
            }
            owner.RecreateHandle();
        }

        protected internal void DestroyDirectXPaintInternal() {
            DestroyDirectXPaint();
            enabled = false;
        }

        void EnableDirectXPaintCore() {
            // Clears the disabled state back to untried. The caller then recreates the handle so
            // initialization runs again.
            if(owner == null || enabled == true) return;
            supportsDirectXPaint = true;
            enabled = null;
        }

        public static void DisableDirectXPaint(Control control) {
            IDirectXClient client = control as IDirectXClient;
            if(client == null || client.DirectXProvider == null) return;
            client.DirectXProvider.DisableDirectXPaint();
        }

        public static void EnableDirectXPaint(Control control) {
            IDirectXClient client = control as IDirectXClient;
            if(client == null || client.DirectXProvider == null) return;
            if(!client.DirectXProvider.Enabled) {
                client.DirectXProvider.EnableDirectXPaintCore();
                client.RecreateHandle();
            }
        }
        public bool IsDisposed { get { return isDisposed; } }
        public void Dispose() {
            (Owner?.Control?.FindForm() as DirectXFormBase)?.UnregisterDirectXProvider(this);
            isDisposed = true;
            DestroyDirectXPaint();
            owner = null;
            DirectXDeviceManager.Default.Remove(this);
        }
        void DestroyDirectXPaint() {
            // Owner resources are released before the paint object they may depend on is disposed.
            owner?.ReleaseDirectXResources();
            DestroyBackBufferCopy();
            if(DirectXPaint != null) {
                ReleaseCompositionChildren();
                DirectXPaint.Dispose();
                directXPaint = null;
                CompositionModeEnabled = false;
            }
            // The shared cache stays alive but is switched back to GDI drawing.
            if(gInfo != null && gInfo.Cache != null) {
                gInfo.Cache.DisableDirectXPaint();
            }
        }
        protected internal void TurnToStateReset() {
            // Only a running provider is reset. Enabled stays true and the re-creation flag makes
            // the next CheckDirectXPaint rebuild it.
            if(enabled != true) return;
            DestroyDirectXPaint();
            shouldRecreateDirectXDevice = true;
        }
        public void RecreateDirectXDevice() {
            RecreateDirectXDeviceCore(true);
        }
        protected internal void RecreateDirectXDeviceCore(bool forceRecreate = false) {
            if(isDisposed) return;
            // The paint object gets the first chance to rebuild its device. Otherwise the provider
            // is rebuilt at once and the window invalidated to repaint with it.
            if(DirectXPaint != null && DirectXPaint.RecreateDirectXDevice(forceRecreate))
                return;
            TurnToStateReset();
            CheckDirectXPaint();
            Owner.GdipInvalidate();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GraphicsCache CreateGraphicsCache(Graphics g, ScaleHelper scaleDpi = null) {
            GraphicsCache result;
            if(scaleDpi == null)
                result = new GraphicsCache(g);
            else
                result = new GraphicsCache(g, scaleDpi);
            // The returned cache owns the Graphics and disposes it, and is wired to Direct2D only
            // when this provider is enabled.
            result.ShouldDisposeGraphics = true;
            if(Enabled)
                result.EnableDirectXPaint(DirectXPaint);
            return result;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ImageHashFunctionType ImageHashFunctionType {
            get { return imageHashFunctionType; }
            set {
                imageHashFunctionType = value;
                // Also forwarded to a live paint object. New ones receive the value in
                // InitializeCore.
                if(DirectXPaint != null)
                    DirectXPaint.ImageHashFunctionType = this.ImageHashFunctionType;
            }
        }

        protected internal virtual bool ForceInitialize {
            get { return TestMode; }
        }
        static DirectXRenderLogMode directXRenderLogMode = DirectXRenderLogMode.Off;
        public static DirectXRenderLogMode DirectXRenderLogMode {
            get { return directXRenderLogMode; }
            set {
                directXRenderLogMode = value;
            }
        }
        public static event EventHandler<DeviceCreationFailedEventArgs> DeviceCreationFailed;
        internal static void RaiseDeviceCreationFailed(DeviceCreationFailedEventArgs args) {
            // Raised with a null sender because the event is static.
            if(DeviceCreationFailed != null) {
                DeviceCreationFailed(null, args);
            }
        }
        static bool testMode = false;
        internal static bool TestMode { get { return testMode; } }
        public static void EnableTestMode() {
            testMode = true;
        }

        public static int DeviceLimit {
            // Forwards to the shared device manager, so the limit applies to all providers.
            get { return DirectXDeviceManager.Default.DeviceLimit; }
            set { DirectXDeviceManager.Default.DeviceLimit = value; }
        }
    }
}
