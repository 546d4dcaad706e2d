/*
 * Builds mouse cursors from an SVG image and caches one per scale value. GetCursor picks that
 * value. Under per-monitor DPI awareness it comes from the monitor nearest the pointer; otherwise
 * it is the global ScaleUtils width factor. GetCursorCore renders the image once for each distinct
 * value. CreateCursor turns the bitmap into a cursor whose hotspot is its center.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.Utils {
    class SvgCursor {
        readonly SvgImage svgImage;
        /// <summary>
        /// Keyed by the exact float given to GetCursorCore; entries are never removed while this
        /// object lives.
        /// </summary>
        Dictionary<float, Cursor> cursors = new Dictionary<float, Cursor>();
        public SvgCursor(SvgImage svgImage) {
            this.svgImage = svgImage;
        }

        public Cursor GetCursor() {
            if(DpiAwarenessHelper.Default.IsPerMonitor()) {
                float scaleFactor = NativeMethods.GetDpiForMonitor(
                    NativeMethods.MonitorFromPoint(Cursor.Position, NativeMethods.MONITORFROMWINDOW_FLAGS.MONITOR_DEFAULTTONEAREST),
                    NativeMethods.MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI);
                return GetCursorCore(scaleFactor);
            }
            return GetCursorCore(ScaleUtils.ScaleFactor.Width);
        }
        Cursor GetCursorCore(float scaleFactor) {
            Cursor cursor;
            if(!cursors.TryGetValue(scaleFactor, out cursor)) {
                // Rendered without a palette provider, then added to the cache so later calls with
                // the same value reuse the cursor.
                cursor = CreateCursor(svgImage.Render((ISvgPaletteProvider)null, scaleFactor, DefaultBoolean.False, DefaultBoolean.False) as Bitmap);
                cursors[scaleFactor] = cursor;
            }
            return cursor;
        }

        /// <summary>
        /// Sequential layout keeps the field order of the Win32 ICONINFO structure that the two
        /// user32 calls marshal.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IconInfo {
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        [DllImport("user32.dll")]
        public static extern bool GetIconInfo(IntPtr hIcon, ref IconInfo pIconInfo);
        [DllImport("user32.dll")]
        public static extern IntPtr CreateIconIndirect(ref IconInfo icon);

        [System.Security.SecuritySafeCritical]
        static Cursor CreateCursor(Bitmap bmp) {
            IntPtr ptr = bmp.GetHicon();
            IconInfo tmp = new IconInfo();
            // Reads the icon's mask and color bitmaps, so a new handle can be built from them with
            // changed fields.
            GetIconInfo(ptr, ref tmp);
            // The hotspot is the bitmap's center, e.g. a 32x32 render gives (16, 16).
            tmp.xHotspot = bmp.Width / 2;
            tmp.yHotspot = bmp.Height / 2;
            // With fIcon false, CreateIconIndirect builds a cursor that uses the hotspot above;
            // for icons Win32 always centers it.
            tmp.fIcon = false;
            return new Cursor(CreateIconIndirect(ref tmp));
        }
    }
}
