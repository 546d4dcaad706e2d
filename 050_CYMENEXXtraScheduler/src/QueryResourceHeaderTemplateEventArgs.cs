/*
 * Declares the handler signature for events carrying QueryResourceHeaderTemplateEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Drawing;

    public delegate void QueryResourceHeaderTemplateEventHandler(object sender, QueryResourceHeaderTemplateEventArgs e);
}
