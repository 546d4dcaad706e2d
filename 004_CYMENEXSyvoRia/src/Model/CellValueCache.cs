/*
 * Keeps a thread-safe map from each cell to its inline string, with one value per cell that can be
 * set, removed or read. The reset hooks count the map as default while it is empty, and reset
 * clears it.
 */
using CYMENEX.SyvoRia.Model;
using System.Collections.Concurrent;

namespace CYMENEX.SyvoRia.Model {
    public class CellValueCache : ISupportsResetState {
        readonly ConcurrentDictionary<ICell, string> inlineStrings = new ConcurrentDictionary<ICell, string>();
        public void RegisterInlineString(ICell cell, string value) {
            inlineStrings.AddOrUpdate(cell, value, (k, v) => v = value);
        }
        public void UnregisterInlineString(ICell cell) {
            string tmpValue;
            inlineStrings.TryRemove(cell, out tmpValue);
        }
        /// <summary>
        /// Throws KeyNotFoundException if the cell was never registered or has since been
        /// unregistered.
        /// </summary>
        public string GetInlineString(ICell cell) {
            return inlineStrings[cell];
        }

        #region ISupportsResetState implementation
        bool ISupportsResetState.IsDefaultState() {
            return inlineStrings.IsEmpty;
        }
        void ISupportsResetState.Reset() {
            inlineStrings.Clear();
        }
        #endregion
    }
}
