/*
 * Wraps a WinForms ScrollBarBase behind IOfficeScrollbar and forwards each property and update
 * call straight to it. The Scroll event keeps its own handler list and a subscriber count, and the
 * wrapper stays attached to the control's Scroll event only while that count is above zero. Each
 * WinForms scroll event is converted to portable arguments for the handlers and then copied back.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.Portable;

namespace CYMENEX.SyvoRia.Internal {
    public class WinFormsOfficeScrollbar : IOfficeScrollbar {
        readonly ScrollBarBase scrollbar;
        /// <summary>
        /// Counts the handlers added through Scroll and decides when OnScroll is attached to or
        /// detached from the control.
        /// </summary>
        int subscribeCount = 0;
        PortableScrollEventHandler onScroll;
        public WinFormsOfficeScrollbar(ScrollBarBase scrollbar) {
            Guard.ArgumentNotNull(scrollbar, "scrollbar");
            this.scrollbar = scrollbar;
        }
        public ScrollBarBase ScrollBar { get { return scrollbar; } }
        public int Value { get { return ScrollBar.Value; } set { ScrollBar.Value = value; } }
        public int Minimum { get { return ScrollBar.Minimum; } set { ScrollBar.Minimum = value; } }
        public int Maximum { get { return ScrollBar.Maximum; } set { ScrollBar.Maximum = value; } }
        public int LargeChange { get { return ScrollBar.LargeChange; } set { ScrollBar.LargeChange = value; } }
        public int SmallChange { get { return ScrollBar.SmallChange; } set { ScrollBar.SmallChange = value; } }
        public bool Enabled { get { return ScrollBar.Enabled; } set { ScrollBar.Enabled = value; } }
        public event PortableScrollEventHandler Scroll {
            add {
                // Only the first subscriber hooks the control, so OnScroll is attached once
                // however many handlers are added.
                if(this.subscribeCount == 0) {
                    ScrollBar.Scroll += OnScroll;
                }
                this.subscribeCount = Math.Max(0, this.subscribeCount) + 1;
                this.onScroll += value;
            }
            remove {
                this.onScroll -= value;
                // The count is clamped at zero, so extra removals cannot make it negative, and
                // reaching zero detaches OnScroll.
                this.subscribeCount = Math.Max(0, this.subscribeCount - 1);
                if(this.subscribeCount == 0) {
                    ScrollBar.Scroll -= OnScroll;
                }
            }
        }
        void RaiseScroll(object sender, ScrollEventArgs e) {
            if(this.onScroll != null) {
                PortableScrollEventArgs ea = e.ToPortable();
                this.onScroll(sender, ea);
                // After the handlers run, ea is passed back into e through CopyFrom, so changes
                // they made to ea can reach the control's event arguments.
                e.CopyFrom(ea);
            }
        }
        void OnScroll(object sender, ScrollEventArgs e) {
            RaiseScroll(sender, e);
        }
        public void BeginUpdate() {
            ScrollBar.BeginUpdate();
        }
        public void EndUpdate() {
            ScrollBar.EndUpdate();
        }
    }
}
