/*
 * Reports whether an object has already been disposed.
 */
namespace CYMENEX.XtraScheduler {
    public interface IDisposeState {
        bool IsDisposed { get; }
    }
}
