/*
 * Two resource display styles: Headers is 0 and Tabs is 1.
 */
namespace CYMENEX.XtraScheduler {
    public enum ResourceDisplayStyle
    {
        Headers,
        Tabs
    }
}
