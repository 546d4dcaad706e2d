/*
 * Groups a settable resource, time interval and rectangle into one anchor object.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Drawing;

    public interface ISchedulerObjectAnchor
    {
        Resource Resource { get; set; }
        TimeInterval Interval { get; set; }
        Rectangle Bounds { get; set; }
    }
}
