/*
 * Declares the handler signature for events carrying CustomizeAppointmentTemplateEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Drawing;

    public delegate void CustomizeAppointmentTemplateEventHandler(object sender, CustomizeAppointmentTemplateEventArgs e);
}
