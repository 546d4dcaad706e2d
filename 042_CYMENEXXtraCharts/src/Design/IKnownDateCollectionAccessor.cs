/*
 * Interface over an enumerable KnownDate collection exposing a count plus single, bulk and
 * clear-all editing.
 */
using System.Collections;
using System.Collections.Generic;
namespace CYMENEX.XtraCharts.Design {
    public interface IKnownDateCollectionAccessor  : IEnumerable {
        int Count { get; }
        void Add(KnownDate item);
        void Remove(KnownDate item);
        void AddRange(KnownDate[] items);
        void Clear();
    }
}
