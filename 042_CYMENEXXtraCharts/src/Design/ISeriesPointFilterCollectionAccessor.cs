/*
 * Interface for an indexed SeriesPointFilter list with a conjunction mode; the indexer returns a
 * plain object, not a filter.
 */
namespace CYMENEX.XtraCharts.Design {
    public interface ISeriesPointFilterCollectionAccessor {
        int Count { get; }
        ConjunctionTypes ConjunctionMode { get; set; }
        object this[int index] { get; }
        int Add(SeriesPointFilter item);
        void RemoveAt(int index);
    }
}
