/*
 * Internal contract exposing HTML images and two flags for HTML text rendering.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    interface ISupportHtmlText {
        object HtmlImages { get; }
        bool AllowHtmlText { get; }
        bool AllowPartiallyVisibleTextRows { get; }
    }
}
