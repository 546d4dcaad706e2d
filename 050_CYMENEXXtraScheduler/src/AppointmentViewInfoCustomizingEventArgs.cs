/*
 * Declares the handler signature for events carrying AppointmentViewInfoCustomizingEventArgs,
 * whose handlers receive the sender and these args.
 */
namespace CYMENEX.XtraScheduler
{
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraScheduler.Drawing;
    using CYMENEX.XtraScheduler.Html;

    public delegate void AppointmentViewInfoCustomizingEventHandler(object sender, AppointmentViewInfoCustomizingEventArgs e);

}
