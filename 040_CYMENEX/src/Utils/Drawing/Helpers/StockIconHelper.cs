/*
 * Maps the shared SystemIcons instances to shell stock icon identifiers and loads the matching
 * shell icon through SHGetStockIconInfo, keeping one Icon per identifier in a concurrent cache.
 * GetWindows8AssociatedIcon chains the steps: a reference comparison picks an identifier, then
 * GetStockIcon serves it from the cache, and a cache miss calls LoadStockIcon. The loader clones
 * an Icon built from the native handle and then passes that handle to NativeMethods.DestroyIcon.
 * Reset disposes every cached icon and empties the cache, so later requests load again.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace CYMENEX.Utils.Drawing.Helpers {
    public static class StockIconHelper {
        /// <summary>
        /// SHGSI_LARGEICON is zero, so a large icon is returned whenever no size bit is combined
        /// with SHGSI_ICON.
        /// </summary>
        public enum SHGSI : int
        {
            SHGSI_ICONLOCATION = 0,
            SHGSI_ICON = 0x000000100,
            SHGSI_SYSICONINDEX = 0x000004000,
            SHGSI_LINKOVERLAY = 0x000008000,
            SHGSI_SELECTED = 0x000010000,
            SHGSI_LARGEICON = 0x000000000,
            SHGSI_SMALLICON = 0x000000001,
            SHGSI_SHELLICONSIZE = 0x000000004,
        }

        /// <summary>
        /// The layout must match the native structure, and szPath is a fixed 260-character inline
        /// buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHSTOCKICONINFO
        {
            public Int32 cbSize;
            public IntPtr hIcon;
            public Int32 iSysIconIndex;
            public Int32 iIcon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szPath;
        }

        /// <summary>
        /// The HRESULT is ignored by LoadStockIcon, which judges success only by a non-zero hIcon.
        /// </summary>
        [DllImport("Shell32.dll", SetLastError = false)]
        public static extern Int32 SHGetStockIconInfo(StockIconId siid, SHGSI uFlags, ref SHSTOCKICONINFO psii);

        /// <summary>
        /// Returns null when the argument is not one of the SystemIcons instances that
        /// GetStockIconId recognises.
        /// </summary>
        public static Icon GetWindows8AssociatedIcon(Icon systemIcon) {
            var iconKey = GetStockIconId(systemIcon);
            if (iconKey == StockIconId.None) {
                return null;
            }
            return GetStockIcon(iconKey);
        }

        /// <summary>
        /// Only the exact shared instances match: a clone, a null argument or any other icon yields
        /// None. Several system icons share one identifier, for example both Hand and Error map to
        /// Error.
        /// </summary>
        public static StockIconId GetStockIconId(Icon systemIcon) {
            if (ReferenceEquals(systemIcon, SystemIcons.Application)) {
                return StockIconId.Application;
            }
            if (ReferenceEquals(systemIcon, SystemIcons.Asterisk)) {
                return StockIconId.Asterisk;
            }
            if (ReferenceEquals(systemIcon, SystemIcons.Error)) {
                return StockIconId.Error;
            }
            if (ReferenceEquals(systemIcon, SystemIcons.Exclamation)) {
                return StockIconId.Warning;
            }
            if (ReferenceEquals(systemIcon, SystemIcons.Hand)) {
                return StockIconId.Error;
            }
            if (ReferenceEquals(systemIcon, SystemIcons.Information)) {
                return StockIconId.Asterisk;
            }
            if (ReferenceEquals(systemIcon, SystemIcons.Question)) {
                return StockIconId.Question;
            }
            if (ReferenceEquals(systemIcon, SystemIcons.Warning)) {
                return StockIconId.Warning;
            }
            if (ReferenceEquals(systemIcon, SystemIcons.WinLogo)) {
                return StockIconId.Application;
            }
            return StockIconId.None;
        }

        /// <summary>
        /// Returns the Windows 8 stock icon with Microsoft compatible icon identifier. 
        /// </summary>
        /// <remarks>
        /// See the full list here: <see href="http://msdn.microsoft.com/en-us/library/windows/desktop/bb762539.aspx">"SHSTOCKICONID enumeration"</see>
        /// </remarks>
        public static Icon GetStockIcon(StockIconId iconId) {
            // A failed load stores null, so later calls for that identifier return null until
            // Reset runs. Under concurrent misses for one identifier, ConcurrentDictionary may run
            // LoadStockIcon more than once but keeps only one result.
            return IconCache.GetOrAdd(iconId, LoadStockIcon);
        }

        [SecuritySafeCritical]
        private static Icon LoadStockIcon(StockIconId iconId) {
            var sii = new SHSTOCKICONINFO();
            // The native call requires cbSize to hold the marshalled structure size before it
            // fills the rest.
            sii.cbSize = Marshal.SizeOf(typeof(SHSTOCKICONINFO));

            // If the call throws, for example because the entry point is absent, hIcon stays zero
            // and the method returns null.
            try {
                SHGetStockIconInfo(iconId, SHGSI.SHGSI_ICON, ref sii);
            }
            catch (Exception) {
            }
            Icon result = null;
            if (sii.hIcon != IntPtr.Zero) {
                // The clone is taken before the handle goes to DestroyIcon, so the cached Icon
                // does not rest on that handle.
                result = Icon.FromHandle(sii.hIcon).Clone() as Icon;
                NativeMethods.DestroyIcon(sii.hIcon);
            }
            return result;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static void Reset() {
            foreach (var icon in IconCache.Values) {
                icon?.Dispose();
            }
            IconCache.Clear();
        }

        static readonly ConcurrentDictionary<StockIconId, Icon> IconCache = new ConcurrentDictionary<StockIconId, Icon>();

        /// <summary>
        /// The later members alias earlier values, so StockIconId.Hand equals StockIconId.Error,
        /// and ToString may give either name.
        /// </summary>
        public enum StockIconId
        {
            None = 0,
            Application = 2,
            Question = 23,
            Shield = 77,
            Warning = 78,
            Asterisk = 79,
            Error = 80,
            Exclamation = 78,
            Hand = 80,
            Information = 79,
            WinLogo = 2
        }
    }

}
