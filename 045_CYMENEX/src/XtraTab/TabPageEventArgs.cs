/*
 * Declares five handler delegates for tab page events. Each takes a sender and its own args type,
 * covering cancel, plain, changed, changing and change events.
 */
using CYMENEX.XtraTab;

namespace CYMENEX.XtraTab {
    public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);
    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
    public delegate void TabPageChangeEventHandler(object sender, TabPageChangeEventArgs e);
}
