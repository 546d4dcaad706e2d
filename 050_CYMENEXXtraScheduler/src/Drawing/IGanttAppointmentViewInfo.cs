/*
 * Read-only view of one laid-out appointment: its bounds, appointment, visibility, interval and
 * resource.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Drawing;

    public interface IGanttAppointmentViewInfo
    {
        Rectangle Bounds { get; }
        Appointment Appointment { get; }
        AppointmentViewInfoVisibility Visibility { get; }
        TimeInterval Interval { get; }
        Resource Resource { get; }
    }
}
