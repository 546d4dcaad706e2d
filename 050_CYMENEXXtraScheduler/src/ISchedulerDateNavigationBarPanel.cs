/*
 * Disposable date navigation bar panel bound to a SchedulerControl, recalculated from view info
 * and able to report its best size.
 */
namespace CYMENEX.XtraScheduler {
    using System;
    using System.Drawing;
    using CYMENEX.XtraScheduler.Drawing;

    public interface ISchedulerDateNavigationBarPanel : IDisposable
    {
        SchedulerControl SchedulerControl { get; set; }
        void Recalculate(DateNavigationBarViewInfo viewInfo);
        Size CalcBestSize();
    }
}
