/*
 * Three measurers built on GdiBoxMeasurer differ in how they get the GDI device context used for
 * measuring. The first makes its own screen Graphics with the same page scale and unit as the one
 * passed in, and disposes it. The second takes an HDC from a separate Graphics in its constructor
 * and passes it to LockGraphics callbacks; it uses the base lock when no HDC is held, and Finish
 * and Dispose call ReleaseCachedHdc. The PDF variant also allocates its order arrays in COM task
 * memory.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Export {
    #region GdiBoxMeasurerGraphicsOwner
    public class GdiBoxMeasurerGraphicsOwner : GdiBoxMeasurer {
        public GdiBoxMeasurerGraphicsOwner(DocumentModel documentModel, Graphics gr)
            : base(documentModel, gr, false) {
        }
        protected override Graphics CreateGraphics(Graphics source) {
            // Graphics.FromHwnd(IntPtr.Zero) measures against the screen. Copying PageScale and
            // PageUnit keeps results in the same units as the source Graphics.
            Graphics result = Graphics.FromHwnd(IntPtr.Zero);
            result.PageScale = source.PageScale;
            result.PageUnit = source.PageUnit;
            return result;
        }
        protected override void Dispose(bool disposing) {
            // The Graphics is disposed only on explicit disposal, never from a finalizer.
            if (disposing)
                Graphics.Dispose();
            base.Dispose(disposing);
        }
    }
    #endregion
    #region GdiBoxMeasurerLockHdc
    public partial class GdiBoxMeasurerLockHdc : GdiBoxMeasurer {
        readonly Graphics hdcGraphics;
        IntPtr hdc;
        public GdiBoxMeasurerLockHdc(DocumentModel documentModel, Graphics gr, Graphics hdcGraphics)
            : base(documentModel, gr, false) {
            Guard.ArgumentNotNull(hdcGraphics, "hdcGraphics");
            this.hdcGraphics = hdcGraphics;
            // The HDC is taken at construction, so hdcGraphics stays locked by GetHdc until it is
            // released.
            ObtainCachedHdc();
        }
        [System.Security.SecuritySafeCritical]
        public void ObtainCachedHdc() {
            hdc = hdcGraphics.GetHdc();
        }
        protected override void Dispose(bool disposing) {
            try {
                if (disposing)
                    ReleaseCachedHdc();
            }
            finally {
                // The finally block makes base disposal run even if releasing the HDC throws.
                base.Dispose(disposing);
            }
        }
        protected override T LockGraphics<T>(Func<IntPtr, T> func) {
            // With no cached HDC the base locking is used; otherwise callbacks get the cached
            // handle directly.
            if (hdc == IntPtr.Zero)
                return base.LockGraphics<T>(func);
            return func(hdc);
        }
        protected internal override void Finish() {
            ReleaseCachedHdc();
        }
    }
    #endregion
    #region PdfBoxMeasurer
    public class PdfBoxMeasurer : GdiBoxMeasurerLockHdc {
        public PdfBoxMeasurer(DocumentModel documentModel, Graphics gr, Graphics hdcGraphics)
            : base(documentModel, gr, hdcGraphics) {
        }
        [System.Security.SecuritySafeCritical]
        protected override IntPtr AllocOrderArray(int count) {
            // The buffer holds count ints; for a count of 5 that is 20 bytes.
            return Marshal.AllocCoTaskMem(sizeof(int) * count);
        }
    }
    #endregion
}
