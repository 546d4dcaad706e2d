/*
 * Declares the handler signature shared by custom-draw events using CustomDrawObjectEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;

    public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);

}
