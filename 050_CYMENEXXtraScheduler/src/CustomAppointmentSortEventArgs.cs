/*
 * Declares the handler signature for events carrying CustomAppointmentSortEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;

    public delegate void CustomAppointmentSortEventHandler(object sender, CustomAppointmentSortEventArgs e);
}
