/*
 * Read-only anchor list exposing only an int indexer and Count.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public interface ISchedulerObjectAnchorCollection
    {
        ISchedulerObjectAnchor this[int index] { get; }
        int Count { get; }
    }
}
