/*
 * Declares the handler signature for events carrying EditRecurrentAppointmentFormEventArgs.
 */
namespace CYMENEX.XtraScheduler
{
    public delegate void EditRecurrentAppointmentFormEventHandler(object sender, EditRecurrentAppointmentFormEventArgs e);
}
