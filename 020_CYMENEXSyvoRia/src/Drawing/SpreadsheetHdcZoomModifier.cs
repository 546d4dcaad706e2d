/*
 * Extends the base zoom modifier so a callback can run with the Graphics transform reset and
 * RestoreHDC called, after which the saved transform and the zoom are put back.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Drawing {
    public class SpreadsheetHdcZoomModifier : HdcZoomModifier {
        private readonly Graphics gr;
        private readonly float zoomFactor;
        public SpreadsheetHdcZoomModifier(Graphics gr, float zoomFactor) : base(gr, zoomFactor, zoomFactor) {
            this.gr = gr;
            this.zoomFactor = zoomFactor;
        }
        protected internal void PerformActionRestored(Action action) {
            // Only an exact 1f bypasses the reset, so a value such as 1.0001f takes the full path.
            if (zoomFactor == 1f) {
                action();
                return;
            }
            PerformActionRestoredCore(action);
        }
        [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
        void PerformActionRestoredCore(Action action) {
            Matrix m = gr.Transform;
            gr.ResetTransform();
            RestoreHDC();
            try {
                action();
            }
            finally {
                gr.Transform = m;
                // The Transform getter hands back a copy, so disposing it after assigning it back
                // is allowed.
                m.Dispose();
                ZoomHDC(zoomFactor, zoomFactor);
            }
        }
    }
}
