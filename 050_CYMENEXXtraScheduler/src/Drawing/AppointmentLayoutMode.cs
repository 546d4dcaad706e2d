/*
 * Internal enum with two layout modes: Absolute is 0 and Relative is 1.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    internal enum AppointmentLayoutMode
    {
        Absolute,
        Relative
    }
}
