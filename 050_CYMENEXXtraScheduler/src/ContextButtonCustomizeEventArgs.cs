/*
 * Handler type whose args are SchedulerContextButtonCustomizeEventArgs, not a same-named args
 * class.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Drawing;

    public delegate void ContextButtonCustomizeEventHandler(object sender, SchedulerContextButtonCustomizeEventArgs e);
}
