/*
 * Disposes each collection item that implements IDisposable and skips the rest; the collection
 * keeps its items, so callers clear it separately.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraDialogs.FileExplorerExtensions;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions {
    static class NodesCollectionHelper {
        public static void DisposeItems<T>(Collection<T> collection) {
            foreach(var item in collection) {
                (item as IDisposable)?.Dispose();
            }
        }
    }
}
