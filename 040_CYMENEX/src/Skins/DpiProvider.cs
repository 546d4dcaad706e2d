/*
 * Reports the process DPI awareness and the scale factor used for painting, and allows that factor
 * to be overridden for a while. DpiProvider caches the awareness and the system-wide factor on
 * first use, and a forced factor, when set, takes precedence. PerMonitorDpiContext writes a forced
 * factor onto the shared Default provider when it is created and restores the previous value on
 * dispose. Nested contexts must therefore be disposed in reverse order of creation.
 */
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.Skins {
    using System;
    public class DpiProvider : IDpiProvider, IPerMonitorDpiProvider {
        /// <summary>
        /// Read once and shared by all instances, so later changes to the process awareness are not
        /// seen.
        /// </summary>
        static NativeMethods.PROCESS_DPI_AWARENESS? processDpiAwareness;
        protected static NativeMethods.PROCESS_DPI_AWARENESS ProcessDpiAwareness {
            get {
                if(!processDpiAwareness.HasValue) {
                    processDpiAwareness = NativeMethods.GetProcessDpiAwareness();
                }
                return processDpiAwareness.Value;
            }
        }
        public bool IsDPIUnaware { get { return ProcessDpiAwareness == NativeMethods.PROCESS_DPI_AWARENESS.PROCESS_DPI_UNAWARE; } }
        public bool IsSystemDPIAware { get { return ProcessDpiAwareness == NativeMethods.PROCESS_DPI_AWARENESS.PROCESS_SYSTEM_DPI_AWARE; } }
        public bool IsPerMonitorDPIAware { get { return ProcessDpiAwareness == NativeMethods.PROCESS_DPI_AWARENESS.PROCESS_PER_MONITOR_DPI_AWARE; } }
        static DpiProvider defaultProvider;
        /// <summary>
        /// Created lazily on first read; assigning null makes the next read create a fresh
        /// provider.
        /// </summary>
        public static DpiProvider Default { 
            get {
                if(defaultProvider == null) defaultProvider = new DpiProvider();
                return defaultProvider; 
            }
            set { defaultProvider = value; }
        }
        internal float? ForcedDpiScaleFactor;
        float dpiScale;
        /// <summary>
        /// A forced value wins over the cached one, and a dpiScale of 0 means the factor is not
        /// computed yet.
        /// </summary>
        public virtual float DpiScaleFactor {
            get {
                var forcedValue = ForcedDpiScaleFactor;
                if(forcedValue != null)
                    return forcedValue.Value;
                if(dpiScale == 0)
                    dpiScale = GetDpiScale();
                return dpiScale;
            }
        }
        /// <summary>
        /// For per-monitor-aware processes where the API exists, this returns the effective factor
        /// of the window's monitor and ignores any forced factor. In all other cases it falls back
        /// to DpiScaleFactor.
        /// </summary>
        public float GetDpiScaleFactor(IntPtr hWnd) {
            if(NativeMethods.IsPerMonitorDpiAPISupported && IsPerMonitorDPIAware) {
                return NativeMethods.GetDpiScaleFactor(hWnd, NativeMethods.MONITORFROMWINDOW_FLAGS.MONITOR_DEFAULTTONULL, NativeMethods.MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI);
            }
            return DpiScaleFactor;
        }
        protected virtual float GetDpiScale() {
            var dpi = ScaleUtils.GetScaleFactor();
            var vertDpiScale = dpi.Height;
            // When the reported factor is 1, the icon size is used instead, so a 48-pixel icon
            // gives 48 / 32 = 1.5.
            if(Math.Abs(vertDpiScale - 1) <= 0.001) {
                vertDpiScale = System.Windows.Forms.SystemInformation.IconSize.Width / 32.0f;
            }
                return vertDpiScale;
        }
    }
    public sealed class PerMonitorDpiContext : IDisposable {
        float? savedDpiScaleFactor;
        /// <summary>
        /// Saves the current forced factor so Dispose can restore it; passing null clears the
        /// override.
        /// </summary>
        PerMonitorDpiContext(float? dpiScaleFactor) {
            savedDpiScaleFactor = DpiProvider.Default.ForcedDpiScaleFactor;
            DpiProvider.Default.ForcedDpiScaleFactor = dpiScaleFactor;
        }
        void IDisposable.Dispose() {
            if(this == emptyPerMonitorDpiContext) return;
            DpiProvider.Default.ForcedDpiScaleFactor = savedDpiScaleFactor;
        }
        /// <summary>
        /// Built from the current forced factor, so its constructor changes nothing, and its
        /// Dispose returns early.
        /// </summary>
        static PerMonitorDpiContext emptyPerMonitorDpiContext;
        static PerMonitorDpiContext EmptyPerMonitorDpiContext {
            get {
                if(emptyPerMonitorDpiContext == null)
                    emptyPerMonitorDpiContext = new PerMonitorDpiContext(DpiProvider.Default.ForcedDpiScaleFactor);
                return emptyPerMonitorDpiContext;
            }
        }
        public static PerMonitorDpiContext Create(CYMENEX.Utils.DPI.ScaleHelper scaleDpi, bool forceChangeScaleFactor = false) {
            // A null helper passes null, which clears any forced factor until the context is
            // disposed.
            return Create(scaleDpi?.ScaleFactorVert, forceChangeScaleFactor);
        }
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static PerMonitorDpiContext Create(float? forcedScaleFactor, bool forceChangeScaleFactor = false) {
            // When the process is not per-monitor aware and no change is forced, the shared
            // context is returned. It leaves the forced value as it is on creation and on
            // dispose.
            if(!CYMENEX.Utils.DPI.DpiAwarenessHelper.Default.IsPerMonitor() && !forceChangeScaleFactor)
                return EmptyPerMonitorDpiContext;
            return new PerMonitorDpiContext(forcedScaleFactor);
        }
    }
}
