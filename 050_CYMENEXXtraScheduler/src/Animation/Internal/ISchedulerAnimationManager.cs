/*
 * Declares a disposable animation manager contract. Suspend and Resume take an object key, and
 * Resume can also take a snapshot. Paint draws through a GraphicsCache and returns a bool.
 * Restrictions can be set from a change-type list or without one, then removed. Lock, Unlock,
 * HardReset and CompleteAnimation are also part of the contract.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Animation.Internal {

    #region ISchedulerAnimationManager
    public interface ISchedulerAnimationManager : IDisposable {
        void Suspend(object id);
        void Resume(object id, bool takeSnapshot);
        bool Paint(GraphicsCache cache);
        void SetRestrictions(List<SchedulerControlChangeType> changeTypes);
        void SetRestrictions();
        void RemoveRestrictions(bool reset);
        void Lock();
        void Unlock();
        void HardReset();
        void CompleteAnimation();
    }
    #endregion ISchedulerAnimationManager
}
