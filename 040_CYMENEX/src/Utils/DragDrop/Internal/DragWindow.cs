/*
 * Layered windows that display drag images. BaseDragWindow paints one image on a transparent
 * surface and can clip the window to a union of rectangles. PreviewWindow and IndicatorWindow
 * differ only in how they are placed in z-order. DragWindowService owns one of each: CreateAll
 * builds them against a parent handle, and the show calls do nothing until that has succeeded.
 * HideAll hides both windows, and DestroyAll disposes both so they can be created again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Internal;

namespace CYMENEX.Utils.DragDrop.Internal {
    abstract class BaseDragWindow : DXLayeredWindowEx {
        /// <summary>
        /// A location far outside any screen.
        /// </summary>
        public static readonly System.Drawing.Point InvisiblePoint = new System.Drawing.Point(-100000, -100000);
        Image dragBitmapCore;
        Region regionCore;
        public void Show(Image image, Point location, IEnumerable<Rectangle> regions = null) {
            ShowCore(image, location, regions);
        }
        protected virtual void ShowCore(Image image, Point location, IEnumerable<Rectangle> regions) {
            // Size and region are recomputed only for a different image instance. Passing the same
            // image again just moves the window, and the regions passed with it are ignored.
            if(!object.ReferenceEquals(dragBitmapCore, image)) {
                dragBitmapCore = image;
                this.Size = dragBitmapCore.Size;
                CheckWindowRegion(regions);
                this.Invalidate();
            }
            this.Show(location);
        }
        /// <summary>
        /// Clears to transparent first so that areas the image does not cover stay see-through in
        /// the layered window.
        /// </summary>
        protected override void DrawCore(GraphicsCache cache) {
            cache.Graphics.Clear(Color.Transparent);
            if(dragBitmapCore != null) {
                cache.Graphics.DrawImageUnscaled(dragBitmapCore, Point.Empty);
            }
        }
        protected override void OnDisposing() {
            base.OnDisposing();
            dragBitmapCore = null;
        }
        void CheckWindowRegion(IEnumerable<Rectangle> regions) {
            // Null regions remove any clipping. Otherwise the non-empty rectangles are unioned
            // into a new region.
            if(regions == null) {
                this.Region = null;
                return;
            }
            Region region = new Region();
            region.MakeEmpty();
            foreach(Rectangle r in regions) {
                if(!r.IsEmpty) {
                    r.Offset(GetPaintOffset());
                    region.Union(r);
                }
            }
            this.Region = region;
        }
        protected Region Region {
            set {
                // Assigning the current instance does nothing. The previous region is disposed
                // only after the new one has been applied. SetRegion may set regionCore to null,
                // either when the region is empty or when applying it fails.
                if(object.ReferenceEquals(regionCore, value)) return;
                Region temp = regionCore;
                regionCore = value;
                SetRegion(this.Handle, ref regionCore);
                if(temp == null) return;
                temp.Dispose();
            }
        }
        void SetRegion(IntPtr handle, ref Region region) {
            using(Graphics g = Graphics.FromHwndInternal(handle)) {
                // An empty region is treated like none: the window region is removed and the
                // Region object is disposed.
                if(region == null || region.IsEmpty(g)) {
                    CYMENEX.Utils.Drawing.Helpers.NativeMethods.SetWindowRgn(handle, IntPtr.Zero, false);
                    if(region != null)
                        region.Dispose();
                    region = null;
                    return;
                }
                IntPtr hrgn = region.GetHrgn(g);
                try {
                    // A nonzero return means SetWindowRgn succeeded and the system now owns the
                    // handle. Zeroing hrgn keeps the finally block from releasing it. On failure,
                    // the handle is released and the region is dropped.
                    if(NativeMethods.SetWindowRgn(handle, hrgn, false) != 0) {
                        hrgn = IntPtr.Zero;
                    }
                } finally {
                    if(hrgn != IntPtr.Zero) {
                        region.ReleaseHrgn(hrgn);
                        region.Dispose();
                        region = null;
                    }
                }
            }
        }
    }
    sealed class PreviewWindow : BaseDragWindow {
        protected override IntPtr hWndInsertAfter {
            get { return CYMENEX.Utils.Drawing.Helpers.NativeMethods.SWP.HWND_TOP; }
        }
    }
    sealed class IndicatorWindow : BaseDragWindow {
        protected override IntPtr hWndInsertAfter {
            // Keeps the indicator's current topmost state rather than forcing it.
            get { return NativeMethods.IsTopMost(Handle) ? NativeMethods.SWP.HWND_TOPMOST : NativeMethods.SWP.HWND_NOTOPMOST; }
        }
    }
    sealed class DragWindowService : IDisposable {
        PreviewWindow preview;
        IndicatorWindow indicator;
        bool isDisposing;
        public void HideAll() {
            HideIndicator();
            HidePreview();
        }
        public void HideIndicator() {
            Hide(indicator);
        }
        public void HidePreview() {
            Hide(preview);
        }
        void Hide(BaseDragWindow window) {
            if(window != null)
                window.Hide();
        }
        public void DestroyAll() {
            Destroy(ref indicator);
            Destroy(ref preview);
        }
        /// <summary>
        /// Hides before disposing, then sets the field to null so that CreateAll can build a new
        /// window.
        /// </summary>
        void Destroy<T>(ref T window) where T : BaseDragWindow {
            if(window == null) return;
            window.Hide();
            window.Dispose();
            window = null;
        }
        public void CreateAll(IntPtr handle) {
            Create(ref indicator, handle);
            Create(ref preview, handle);
        }
        /// <summary>
        /// Does not replace an existing window and skips a zero handle. CreateAll ignores the
        /// result.
        /// </summary>
        bool Create<T>(ref T window, IntPtr handle) where T : BaseDragWindow, new() {
            if(window != null) return false;
            if(handle == IntPtr.Zero) return false;
            window = new T();
            window.Create(handle, false);
            return window.IsCreated;
        }
        public void ShowPreview(Image image, Point location, Rectangle[] regions) {
            Show(preview, image, location, regions);
        }
        public void ShowPreview(Image image, Point location) {
            Show(preview, image, location, null);
        }
        public void ShowIndicator(Image image, Point location) {
            Show(indicator, image, location, null);
        }
        void Show<T>(T window, Image image, Point location, Rectangle[] regions = null) where T : BaseDragWindow {
            // Does nothing if the window was never created or if there is no image.
            if(window == null || image == null) return;
            window.Show(image, location, regions);
        }
        public void Dispose() {
            if(isDisposing) return;            
            isDisposing = true;
            DestroyAll();
        }
    }
}
