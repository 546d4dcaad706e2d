/*
 * Read-only layout facts for one appointment: the appointment, its resource, start and end.
 */
namespace CYMENEX.XtraScheduler {
    using System;

    public interface IAppointmentLayoutInfo
    {
        Appointment Appointment { get; }
        Resource Resource { get; }
        DateTime Start { get; }
        DateTime End { get; }
    }
}
