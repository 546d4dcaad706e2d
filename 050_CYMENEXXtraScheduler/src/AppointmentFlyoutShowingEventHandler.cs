/*
 * Declares the handler signature for events carrying AppointmentFlyoutShowingEventArgs.
 */
using CYMENEX.Utils;

namespace CYMENEX.XtraScheduler
{
    public delegate void AppointmentFlyoutShowingEventHandler(object sender, AppointmentFlyoutShowingEventArgs e);

}
