/*
 * Handler type for resource header HTML element clicks, taking
 * ResourceHeaderHtmlElementMouseEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;

    public delegate void ResourceHeaderHtmlElementMouseClickHandler(object sender, ResourceHeaderHtmlElementMouseEventArgs e);

}
