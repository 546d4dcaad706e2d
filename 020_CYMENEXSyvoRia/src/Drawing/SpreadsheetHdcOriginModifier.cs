/*
 * Extends the base origin modifier so a callback can run between a call to RestoreHDC and a new
 * SetHDCOrigin, using the origin, zoom and mode kept from construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Drawing {
    public class SpreadsheetHdcOriginModifier : HdcOriginModifier {
        /// <summary>
        /// These copies of the constructor arguments let the finally block reapply the same setup
        /// after the callback, even if it throws.
        /// </summary>
        private readonly Point newOrigin;
        private readonly float zoomFactor;
        private readonly Mode mode;
        public SpreadsheetHdcOriginModifier(Graphics gr, Point newOrigin, float zoomFactor, Mode mode) : base(gr, newOrigin, zoomFactor, mode) {
            this.newOrigin = newOrigin;
            this.zoomFactor = zoomFactor;
            this.mode = mode;
        }
        protected internal void PerformActionRestored(Action action) {
            // An exact zoom of 1f skips the restore and reapply pair and runs the action directly.
            if (zoomFactor == 1f) {
                action();
                return;
            }
            PerformActionRestoredCore(action);
        }
        [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
        void PerformActionRestoredCore(Action action) {
            RestoreHDC();
            try {
                action();
            }
            finally {
                SetHDCOrigin(newOrigin, zoomFactor, mode);
            }
        }
    }
}
