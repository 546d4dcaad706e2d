/*
 * Keeps one shared Graphics per thread for use when no paint graphics is supplied, and a
 * GraphicsCache per instance that wraps whatever Graphics a caller adds. The shared graphics comes
 * from the main control's window, else the first open form with a handle, else from
 * Graphics.FromHwnd on a zero handle. In that last case it is flagged invalid and rebuilt once a
 * real window exists. AddGraphics and ReleaseGraphics form a counted pair: only the outermost add
 * builds the cache, and only the release that brings the count to zero clears it. Building or
 * rescaling the cache also switches DirectX painting on or off from the current DxClient.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.Utils.Drawing {
    public class GraphicsInfo {
        /// <summary>
        /// These ThreadStatic fields give each thread its own shared graphics, source handle and
        /// invalid flag. The field initializer does not matter, since every thread starts at zero
        /// anyway.
        /// </summary>
        [ThreadStatic]
        static bool invalidSharedGraphics;
        [ThreadStatic]
        static System.Drawing.Graphics sharedGraphics;
        [ThreadStatic]
        static System.IntPtr sharedGraphicsSource = System.IntPtr.Zero;

        /// <summary>
        /// lockGraphics counts AddGraphics calls not yet matched by ReleaseGraphics.
        /// </summary>
        GraphicsCache cache;
        int lockGraphics;
        /// <summary>
        /// Checks are made in order. An invalid graphics is dropped once a proper window exists, a
        /// graphics reported disposed or invalid is dropped, and a valid one is dropped when its
        /// source window no longer exists. A new one is then created if none is left. Example: it
        /// was built from the screen while no form was open, and a form now has a handle, so it is
        /// disposed and recreated from that form.
        /// </summary>
        internal static System.Drawing.Graphics SharedGraphics {
            get {
                if(sharedGraphics != null && invalidSharedGraphics) {
                    System.IntPtr openFormHandle;
                    if(CanCreateCorrectGraphics(out openFormHandle)) {
                        CYMENEX.Utils.DisposeHelper.Dispose(ref sharedGraphics);
                    }
                }
                if(sharedGraphics != null && CYMENEX.Utils.Helpers.GraphicsGuard.IsDisposedOrInvalid(sharedGraphics)) {
                    CYMENEX.Utils.DisposeHelper.Dispose(ref sharedGraphics);
                }
                if(sharedGraphics != null && !invalidSharedGraphics) {
                    if(sharedGraphicsSource != System.IntPtr.Zero && !CYMENEX.Utils.Drawing.Helpers.NativeMethods.IsWindow(sharedGraphicsSource)) {
                        CYMENEX.Utils.DisposeHelper.Dispose(ref sharedGraphics);
                    }
                }
                if(sharedGraphics == null) {
                    System.IntPtr openFormHandle;
                    // The flag is computed before creation, and the form handle found is passed on
                    // so creation reuses it instead of scanning the forms again.
                    invalidSharedGraphics = !CanCreateCorrectGraphics(out openFormHandle);
                    sharedGraphics = CreateEmptyGraphics(null, true, true, openFormHandle);
                }
                return sharedGraphics;
            }
        }
        /// <summary>
        /// Returns true with a zero openFormHandle when the main control has a usable handle.
        /// Otherwise it returns whether any open form supplied one, and passes out that handle.
        /// </summary>
        static bool CanCreateCorrectGraphics(out System.IntPtr openFormHandle) {
            openFormHandle = System.IntPtr.Zero;
            if(GetControlHandle(mainControl) != System.IntPtr.Zero) {
                return true;
            }
            openFormHandle = GetOpenedFormHandle();
            return openFormHandle != System.IntPtr.Zero;
        }

        [ThreadStatic]
        static System.Windows.Forms.Control mainControl;
        /// <summary>
        /// Setting the same control again does nothing. A new control that already has a handle
        /// drops the shared graphics, so the next access recreates it from that control.
        /// </summary>
        public static void SetMainControl(System.Windows.Forms.Control value) {
            if(mainControl == value) return;
            mainControl = value;
            if(mainControl != null && mainControl.IsHandleCreated) {
                CYMENEX.Utils.DisposeHelper.Dispose(ref sharedGraphics);
            }
        }

        [ThreadStatic]
        static GraphicsInfo defaultInfo;
        /// <summary>
        /// Created lazily, once per thread.
        /// </summary>
        public static GraphicsInfo Default { get { if(defaultInfo == null) defaultInfo = new GraphicsInfo(); return defaultInfo; } }

        /// <summary>
        /// Builds a cache with no graphics, so DPI and DirectX settings can be attached before any
        /// Graphics is added. It does nothing when a cache already exists.
        /// </summary>
        public void CreateCache() {
            if(cache != null) return;
            cache = new GraphicsCache((System.Drawing.Graphics)null);
            CheckCachePaint();
        }

        /// <summary>
        /// Virtual so a subclass can keep the nesting count somewhere else.
        /// </summary>
        protected virtual int LockGraphics { get { return lockGraphics; } set { lockGraphics = value; } }
        /// <summary>
        /// The result is neither shared nor tracked, and nothing in this class keeps or disposes
        /// it.
        /// </summary>
        internal static System.Drawing.Graphics CreateTempEmptyGraphics() {
            return CreateEmptyGraphics(mainControl, false, false, IntPtr.Zero);
        }
        /// <summary>
        /// Returns zero for a null, handle-less, cross-thread or disposed control. Reading Handle
        /// is therefore reached only when the handle already exists on this thread.
        /// </summary>
        static IntPtr GetControlHandle(System.Windows.Forms.Control control) {
            if(control == null || !control.IsHandleCreated || control.InvokeRequired || control.IsDisposed)
                return IntPtr.Zero;
            return control.Handle;
        }
        /// <summary>
        /// Forms are checked in the order AllForms returns them, and the first usable handle wins.
        /// An ArgumentOutOfRangeException from one form skips that form.
        /// </summary>
        static IntPtr GetOpenedFormHandle() {
            var forms = CYMENEX.XtraEditors.OpenFormsGuard.AllForms();
            if(!(forms.Length > 0)) {
                return System.IntPtr.Zero;
            }
            for(var i = 0; i < forms.Length; i++) {
                var ctrlHandle = System.IntPtr.Zero;
                try {
                    ctrlHandle = GetControlHandle(forms[i]);
                }
                catch(ArgumentOutOfRangeException) {
                }
                if(ctrlHandle != System.IntPtr.Zero) return ctrlHandle;
            }
            return System.IntPtr.Zero;
        }

        /// <summary>
        /// Looks for a handle in this order: the default control, then the given openFormHandle,
        /// then a scan of the open forms. Any exception is swallowed and null is returned. With
        /// trackControl, the source control's Disposed and HandleDestroyed events reset the shared
        /// graphics.
        /// </summary>
        internal static System.Drawing.Graphics CreateEmptyGraphics(System.Windows.Forms.Control defaultControl, bool trackControl, bool isSharedGraphics, System.IntPtr openFormHandle) {
            System.Drawing.Graphics result = null;
            try {
                var ctrlHandle = GetControlHandle(defaultControl);
                if(ctrlHandle == System.IntPtr.Zero) {
                    if(openFormHandle == System.IntPtr.Zero){
                        ctrlHandle = GetOpenedFormHandle();
                    }
                    else {
                        ctrlHandle = openFormHandle;
                    }
                }
                // This is still called with a zero handle, which gives a screen graphics. In that
                // case no source is recorded and no events are attached.
                result = System.Drawing.Graphics.FromHwnd(ctrlHandle);
                if(ctrlHandle != System.IntPtr.Zero) {
                    if(isSharedGraphics) {
                        // The SharedGraphics getter later tests this handle with IsWindow.
                        sharedGraphicsSource = ctrlHandle;
                    }
                    var ctrlSource = System.Windows.Forms.Control.FromHandle(ctrlHandle);
                    if(ctrlSource != null && trackControl) {
                        ctrlSource.Disposed += new System.EventHandler(SharedGraphicsSourceDestroyed);
                        ctrlSource.HandleDestroyed += new System.EventHandler(SharedGraphicsSourceDestroyed);
                    }
                }
            }
            catch { }
            return result;
        }
        /// <summary>
        /// Detaches from both events so the handler runs once per control. It then drops the shared
        /// reference, so the next SharedGraphics access creates a new one.
        /// </summary>
        private static void SharedGraphicsSourceDestroyed(object sender, EventArgs e) {
            System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)sender;
            ctrl.HandleDestroyed -= new System.EventHandler(SharedGraphicsSourceDestroyed);
            ctrl.Disposed -= new System.EventHandler(SharedGraphicsSourceDestroyed);
            sharedGraphics = null;
        }
        public virtual GraphicsCache Cache { get { return cache; } }
        /// <summary>
        /// When the cache's graphics is found disposed or invalid, it is swapped for a safe
        /// graphics and the invalid-shared flag is recomputed for the new one.
        /// </summary>
        public virtual System.Drawing.Graphics Graphics {
            get {
                var ch = Cache; if(ch == null) return null;
                var g = ch.Graphics;
                if(g != null && CYMENEX.Utils.Helpers.GraphicsGuard.IsDisposedOrInvalid(g)) {
                    ch.SetGraphics(g = GetSafeGraphics(null, false));
                    ch.basedOnInvalidSharedGraphics = invalidSharedGraphics && g == sharedGraphics;
                }
                return g;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GraphicsCache AddGraphicsCache(System.Drawing.Graphics g) { AddGraphics(g, (CYMENEX.Utils.DPI.ScaleHelper)null); return cache; }
        /// <summary>
        /// The AddGraphicsCache overloads return the cache field after AddGraphics has built or
        /// reused it. AddCache takes graphics and scale from another cache (both null when that
        /// cache is null) but returns this instance's Cache.
        /// </summary>
        public virtual GraphicsCache AddGraphicsCache(System.Drawing.Graphics g, CYMENEX.Utils.DPI.ScaleHelper scaleDPI) { AddGraphics(g, scaleDPI); return cache; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GraphicsCache AddCache(GraphicsCache cache) { AddGraphics(cache == null ? null : cache.Graphics, cache?.ScaleDPI); return Cache; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual System.Drawing.Graphics AddGraphics(System.Drawing.Graphics g) { return AddGraphics(g, null, this.cache == null ? null : this.cache.ScaleDPI); }
        /// <summary>
        /// With no scale helper given, the cache's current one is reused.
        /// </summary>
        public virtual System.Drawing.Graphics AddGraphics(System.Drawing.Graphics g, CYMENEX.Utils.DPI.ScaleHelper scaleDPI) { return AddGraphics(g, null, scaleDPI ?? this.cache?.ScaleDPI); }
        /// <summary>
        /// Example: the first call sees count 0, sets it to 1 and builds the cache. A nested call
        /// sees 1, sets it to 2 and returns the existing Graphics. It only rebuilds when the cache
        /// has no graphics, the shared graphics is invalid and g is non-null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual System.Drawing.Graphics AddGraphics(System.Drawing.Graphics g, System.Windows.Forms.Control defaultControl, CYMENEX.Utils.DPI.ScaleHelper scaleDPI = null) {
            // CAUTION
            // sharedGraphics could be a temporary graphics instance that will be actually recreated at the platform UI while rendering.
            // If a new graphics cache was built for a temporary sharedGraphics, 
            // it's required to recreate such a cache if the platform UI successfully recreates graphics. see the conditional block.
            if(cache != null && cache.basedOnInvalidSharedGraphics && !invalidSharedGraphics) {
                // A cache built over a temporary shared graphics is replaced as soon as the shared
                // graphics becomes valid, before the lock count is touched.
                CYMENEX.Utils.DisposeHelper.Dispose(ref cache);
                EnsureCache(g, defaultControl, scaleDPI);
            }
            int temp = LockGraphics;
            LockGraphics = temp + 1;
            if(temp != 0) {
                if(cache == null || cache.Graphics == null) {
                    if(invalidSharedGraphics && g != null) {
                        EnsureCache(g, defaultControl, scaleDPI);
                    }
                }
                return Graphics;
            }
            EnsureCache(g, defaultControl, scaleDPI);
            return Graphics;
        }

        /// <summary>
        /// The default control falls back to mainControl and then to null when neither has a
        /// handle. A disposed or invalid g is treated as null and replaced by a safe graphics. An
        /// existing cache is reused through SetGraphics.
        /// </summary>
        void EnsureCache(System.Drawing.Graphics g, System.Windows.Forms.Control defaultControl, CYMENEX.Utils.DPI.ScaleHelper scaleDPI) {
            if(defaultControl != null && !defaultControl.IsHandleCreated) {
                defaultControl = mainControl;
            }
            if(defaultControl != null && !defaultControl.IsHandleCreated) {
                defaultControl = null;
            }
            if(g != null && CYMENEX.Utils.Helpers.GraphicsGuard.IsDisposedOrInvalid(g)) {
                g = null;
            }

            g = g ?? GetSafeGraphics(defaultControl, true);

            if(cache == null)
                cache = new GraphicsCache(g, scaleDPI);
            else
                cache.SetGraphics(g);
            // Assigned even on reuse, so a null helper clears any earlier scale.
            cache.ScaleDPI = scaleDPI;

            CheckCachePaint();
            // Marks a cache built over an invalid temporary shared graphics, so that AddGraphics
            // rebuilds it later.
            cache.basedOnInvalidSharedGraphics = invalidSharedGraphics && g == sharedGraphics;

        }
        /// <summary>
        /// The shared graphics comes first. A separate one is created only when the shared one is
        /// null, for example when its creation threw.
        /// </summary>
        protected virtual System.Drawing.Graphics GetSafeGraphics(System.Windows.Forms.Control defaultControl, bool trackControl) {
            return SharedGraphics ?? CreateEmptyGraphics(defaultControl, trackControl, false, IntPtr.Zero);
        }
        /// <summary>
        /// The core release runs only when the count becomes exactly zero. A release with no
        /// matching add makes the count negative and clears nothing.
        /// </summary>
        public virtual void ReleaseGraphics() {
            int res = LockGraphics - 1;
            LockGraphics = res;
            if(res == 0) ReleaseGraphicsCore();
        }
        protected virtual void ReleaseGraphicsCore() {
            if(cache != null)
                cache.Clear();
        }

        /// <summary>
        /// Creates a graphics-less cache if needed, then sets the scale and refreshes the DirectX
        /// paint state.
        /// </summary>
        public void EnsureGraphicsCacheDPI(CYMENEX.Utils.DPI.ScaleHelper scaleDPI) {
            if(cache == null) cache = new GraphicsCache((System.Drawing.Graphics)null, scaleDPI);
            cache.ScaleDPI = scaleDPI;
            CheckCachePaint();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public CYMENEX.Utils.DirectXPaint.IDirectXClient DxClient { get; private set; }
        public void SetDirectXClient(CYMENEX.Utils.DirectXPaint.IDirectXClient dxClient) {
            DxClient = dxClient;
        }
        /// <summary>
        /// Reads the virtual Cache property, so callers assign the cache first.
        /// </summary>
        void CheckCachePaint() {
            var dxPaint = DxClient?.DirectXProvider?.DirectXPaint;
            if(dxPaint == null) {
                Cache.DisableDirectXPaint();
                return;
            }
            Cache.EnableDirectXPaint(dxPaint);
        }
    }
}
