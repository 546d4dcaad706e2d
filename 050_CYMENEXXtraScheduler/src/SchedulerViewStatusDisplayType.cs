/*
 * Three status display types: None, StatusLine and TimeCell, valued 0 to 2.
 */
namespace CYMENEX.XtraScheduler
{
    public enum SchedulerViewStatusDisplayType
    {
        None,
        StatusLine,
        TimeCell
    }

}
