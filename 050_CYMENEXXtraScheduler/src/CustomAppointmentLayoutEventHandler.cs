/*
 * Declares the handler signature for events carrying CustomAppointmentLayoutEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;

    public delegate void CustomAppointmentLayoutEventHandler(object sender, CustomAppointmentLayoutEventArgs e);
}
