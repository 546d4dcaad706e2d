/*
 * Declares the handler signature for events carrying AppointmentDependencyFormEventArgs.
 */
namespace CYMENEX.XtraScheduler
{
    using CYMENEX.Utils;

    public delegate void AppointmentDependencyFormEventHandler(object sender, AppointmentDependencyFormEventArgs e);

}
