/*
 * Handler type for HTML element clicks, taking AppointmentHtmlElementMouseEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    public delegate void AppointmentHtmlElementMouseClickHandler(object sender, AppointmentHtmlElementMouseEventArgs e);

}
