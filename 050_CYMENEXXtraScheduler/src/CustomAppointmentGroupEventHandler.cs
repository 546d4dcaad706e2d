/*
 * Declares the handler signature for events carrying CustomAppointmentGroupEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;

    public delegate void CustomAppointmentGroupEventHandler(object sender, CustomAppointmentGroupEventArgs e);

}
