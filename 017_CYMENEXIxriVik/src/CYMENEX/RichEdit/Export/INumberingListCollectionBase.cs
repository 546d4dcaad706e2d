/*
 * Declares a base for numbering collections with two indexers: one by int position and one by a
 * struct id type.
 */
using System.Collections.Generic;

namespace CYMENEX.RichEdit.Export {
    public interface INumberingListCollectionBase<T, U> : IEnumerable<T> where U : struct {
        T this[int index] { get; }
        T this[U id] { get; }
        int Count { get; }
    }
}
