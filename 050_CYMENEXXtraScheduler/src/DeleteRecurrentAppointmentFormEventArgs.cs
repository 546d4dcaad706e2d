/*
 * Declares the handler signature for events carrying DeleteRecurrentAppointmentFormEventArgs.
 */
namespace CYMENEX.XtraScheduler
{
    public delegate void DeleteRecurrentAppointmentFormEventHandler(object sender, DeleteRecurrentAppointmentFormEventArgs e);

}
