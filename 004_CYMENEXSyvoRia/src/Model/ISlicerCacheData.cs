/*
 * Links slicer cache data to a PivotCache and reacts when that cache is replaced or refreshed; the
 * refresh handler returns a bool.
 */
namespace CYMENEX.SyvoRia.Model {
    #region ISlicerCacheData
    public interface ISlicerCacheData {
        void OnPivotCacheChanged(PivotCache oldCache, PivotCache newCache);
        bool OnPivotCacheRefreshed(string sourceName, PivotCache cache, PivotTableCacheRefreshInfo info);
        PivotCache PivotCache { get; }
    }
    #endregion
}
