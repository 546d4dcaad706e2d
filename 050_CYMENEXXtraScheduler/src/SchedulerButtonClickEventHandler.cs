/*
 * Internal handler type whose sender parameter is named button.
 */
namespace CYMENEX.XtraScheduler {
    internal delegate void SchedulerButtonClickEventHandler(object button, SchedulerButtonClickEventArgs args);

}
