/*
 * Interface for adding, removing and checking SeriesPoint membership in a collection.
 */
namespace CYMENEX.XtraCharts.Design {
    public interface IExplodedPointsCollectionAccessor {
        void Add(SeriesPoint seriesPoint);
        void Remove(SeriesPoint seriesPoint);
        bool Contains(SeriesPoint seriesPoint);
    }
}
