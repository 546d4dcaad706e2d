/*
 * Declares the handler signature for events carrying AppointmentFormEventArgs and an object
 * sender.
 */
namespace CYMENEX.XtraScheduler
{
    using CYMENEX.Utils;

    public delegate void AppointmentFormEventHandler(object sender, AppointmentFormEventArgs e);

}
