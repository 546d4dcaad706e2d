/*
 * Supplies the spreadsheet's mouse cursors. Standard shapes are forwarded to PortableCursors and
 * drag-and-drop cursors to DragAndDropCursors. Custom spreadsheet shapes are loaded from embedded
 * .cur resources in this assembly. Loaded custom cursors are kept in a static concurrent cache
 * keyed by cursor type and device DPI, so each combination is normally loaded once per process.
 */
using System.Collections.Generic;
using System.Reflection;
using CYMENEX.Data.Platform.Compatibility;
using CYMENEX.Portable.Input;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;
using System.Collections.Concurrent;

namespace CYMENEX.SyvoRia.Utils {
    /// <summary>
    /// Cache key for a loaded cursor; cache hits depend on the equality defined by
    /// CachedCursorInfo.
    /// </summary>
    internal class CachedSpreadsheetCursorInfo : CachedCursorInfo<SpreadsheetCursorType> {
        public CachedSpreadsheetCursorInfo(SpreadsheetCursorType cursorType, int deviceDpi)
            : base(cursorType, deviceDpi) {
        }
    }

    public static class SpreadsheetCursors {
        /// <summary>
        /// Shared across threads for the life of the process; entries are never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<CachedSpreadsheetCursorInfo, IPortableCursor> cursorsTable = 
            new ConcurrentDictionary<CachedSpreadsheetCursorInfo, IPortableCursor>();
        /// <summary>
        /// File name of each custom cursor type; a type not listed here cannot be loaded by
        /// LoadCursor.
        /// </summary>
        private static readonly LazyDictionary<SpreadsheetCursorType, string> cursorNameTable = new LazyDictionary<SpreadsheetCursorType, string>(() =>
            new Dictionary<SpreadsheetCursorType, string>() {
                { SpreadsheetCursorType.SmallCross, "SmallCross.cur" },
                { SpreadsheetCursorType.SelectRow, "SelectRow.cur" },
                { SpreadsheetCursorType.DragRange, "DragRange.cur" },
                { SpreadsheetCursorType.ResizeNWSE, "ResizeNWSE.cur" },
                { SpreadsheetCursorType.ResizeNESW, "ResizeNESW.cur" },
                { SpreadsheetCursorType.DragItemNone, "DragItemNone.cur" },
                { SpreadsheetCursorType.DragItemMove, "DragItemMove.cur" },
                { SpreadsheetCursorType.DragItemRemove, "DragItemRemove.cur" },
                { SpreadsheetCursorType.UnhideColumn, "UnhideColumn.cur" },
                { SpreadsheetCursorType.UnhideRow, "UnhideRow.cur" }
            });
        /// <summary>
        /// Prefix of the embedded resource names; a DPI-dependent folder and the file name follow
        /// it.
        /// </summary>
        private const string cursorsPath = "CYMENEX.SyvoRia.Cursors.";

        public static IPortableCursor Default {
            get { return PortableCursors.Default; }
        }
        public static IPortableCursor IBeam {
            get { return PortableCursors.IBeam; }
        }
        public static IPortableCursor WaitCursor {
            get { return PortableCursors.WaitCursor; }
        }
        public static IPortableCursor SizeNS {
            get { return PortableCursors.SizeNS; }
        }
        public static IPortableCursor SizeWE {
            get { return PortableCursors.SizeWE; }
        }
        public static IPortableCursor SizeNESW {
            get { return PortableCursors.SizeNESW; }
        }
        public static IPortableCursor SizeNWSE {
            get { return PortableCursors.SizeNWSE; }
        }
        public static IPortableCursor Cross {
            get { return PortableCursors.Cross; }
        }
        public static IPortableCursor Hand {
            get { return PortableCursors.Hand; }
        }
        public static IPortableCursor SizeAll {
            get { return PortableCursors.SizeAll; }
        }
        public static IPortableCursor LoadCursor(SpreadsheetCursorType cursorType, IDpiProvider dpiProvider) {
            return LoadCursor(cursorType, dpiProvider.SystemDpi, dpiProvider.DeviceDpi);
        }
        public static IPortableCursor LoadCursor(SpreadsheetCursorType cursorType, int systemDpi, int deviceDpi) {
            // The key leaves out systemDpi, so calls that differ only in system DPI share one
            // cached cursor.
            CachedSpreadsheetCursorInfo cacheKey = new CachedSpreadsheetCursorInfo(cursorType, deviceDpi);
            IPortableCursor cachedCursor;
            if (SpreadsheetCursors.cursorsTable.TryGetValue(cacheKey, out cachedCursor))
                return cachedCursor;
            string resourceName = SpreadsheetCursors.cursorNameTable.Value[cursorType];
            cachedCursor = LoadCursor(resourceName, systemDpi, deviceDpi);
            // If another thread added the same key first, TryAdd keeps that entry and this call
            // still returns the cursor it loaded itself.
            SpreadsheetCursors.cursorsTable.TryAdd(cacheKey, cachedCursor);
            return cachedCursor;
        }
        static IPortableCursor LoadCursor(string resourceName, int systemDpi, int deviceDpi) {
            // Example: SmallCross gives cursorsPath, then the folder
            // OfficeCursors.GetPathByHighDpiFactor picks for the two DPI values, then
            // "SmallCross.cur".
            return PlatformServices.Instance.Cursors.FromResources(cursorsPath + OfficeCursors.GetPathByHighDpiFactor(systemDpi, deviceDpi) + resourceName, Assembly.GetExecutingAssembly());
        }
        public static IPortableCursor GetCursor(PortableDragDropEffects effects) {
            return DragAndDropCursors.GetCursor(effects);
        }
    }
}
