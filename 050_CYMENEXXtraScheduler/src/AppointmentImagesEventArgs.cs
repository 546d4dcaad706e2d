/*
 * Declares the handler signature for events that pass AppointmentImagesEventArgs to subscribers.
 */
namespace CYMENEX.XtraScheduler
{
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Drawing;
    using CYMENEX.XtraScheduler.Html;

    public delegate void AppointmentImagesEventHandler(object sender, AppointmentImagesEventArgs e);
}
