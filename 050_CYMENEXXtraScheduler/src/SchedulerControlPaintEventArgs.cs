/*
 * Declares the handler signature for events carrying SchedulerControlPaintEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;

    public delegate void SchedulerControlPaintEventHandler(object sender, SchedulerControlPaintEventArgs e);

}
