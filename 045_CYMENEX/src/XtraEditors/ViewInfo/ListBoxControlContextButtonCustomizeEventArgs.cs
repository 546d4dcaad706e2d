/*
 * Event data that pairs a list box item with the context button being set up for it, so a handler
 * can customize that button for that item.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class ListBoxControlContextButtonCustomizeEventArgs : EventArgs {
        public ListBoxControlContextButtonCustomizeEventArgs(object item, ContextItem contextItem) {
            this.item = item;
            ContextItem = contextItem;
        }
        public ContextItem ContextItem { get; private set; }
        public object Item { get { return item; } }
        object item;
    }
}
