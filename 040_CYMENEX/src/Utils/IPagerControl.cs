/*
 * Clamps a requested page index into the valid range of a pager's navigation client, and defines
 * event arguments that carry an item, an optional page and an index.
 */
using System;

namespace CYMENEX.Utils {
    public class CustomizePagerItemEventArgs : EventArgs {
        public object Item { get; set; }
        public object Page { get; }
        public int Index { get; }

        public CustomizePagerItemEventArgs(object item) : this(item, -1) { }
        public CustomizePagerItemEventArgs(object item, int index) : this(item, null, index) {
        }
        public CustomizePagerItemEventArgs(object item, object page, int index) {
            this.Item = item;
            this.Page = page;
            this.Index = index;
        }
    }

    public static class PagerControlHelper {
        public static void SetCurrentPage(IPagerControl pager, int index) {
            if (pager == null || pager.PageNavigationClient == null) return;
            // Example: with PageCount 5, index 7 gives Min(4, 7) = 4 and index -3 gives Max(0, -3)
            // = 0; with PageCount 0, Min(-1, index) is at most -1, so the outer Max still yields
            // page 0.
            pager.PageNavigationClient.CurrentPage = Math.Max(0, Math.Min(pager.PageNavigationClient.PageCount - 1, index));
        }
    }
}
