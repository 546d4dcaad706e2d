/*
 * Declares a tab stop collection with indexed access, add by position, remove at index and clear.
 */
using System.Collections.Generic;

namespace CYMENEX.RichEdit.Export {
    public interface ITabStopCollection : IEnumerable<ITabStop> {
        int Count { get; }
        ITabStop this[int index] { get; }
        ITabStop Add(int position);
        void RemoveAt(int index);
        void Clear();
    }
}
