/*
 * Internal contract to set and reset a force-sync mode, read back through ForceSync.
 */
namespace CYMENEX.XtraScheduler
{
    #region IForceSyncModeClient
    internal interface IForceSyncModeClient
    {
        bool ForceSync { get; }
        void SetForceSyncMode();
        void ResetForceSyncMode();
    }
    #endregion IForceSyncModeClient
}
