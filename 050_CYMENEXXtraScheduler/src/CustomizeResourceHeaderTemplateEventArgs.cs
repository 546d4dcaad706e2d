/*
 * Declares the handler signature for events that pass CustomizeResourceHeaderTemplateEventArgs to
 * subscribers.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Drawing;

    public delegate void CustomizeResourceHeaderTemplateEventHandler(object sender, CustomizeResourceHeaderTemplateEventArgs e);

}
