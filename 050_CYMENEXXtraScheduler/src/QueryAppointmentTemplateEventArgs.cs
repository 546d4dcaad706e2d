/*
 * Declares the handler signature for events carrying QueryAppointmentTemplateEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Drawing;

    public delegate void QueryAppointmentTemplateEventHandler(object sender, QueryAppointmentTemplateEventArgs e);
}
