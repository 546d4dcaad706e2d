/*
 * Maps a ScrollBarAdapter's logical range onto an int-based scroll bar by scaling with Factor.
 * ApplyValuesToScrollBarCore computes Factor and pushes the scaled values. SetRawScrollBarValue
 * divides by Factor to turn a raw position back into adapter.Value, so Factor must already be set.
 */
using System;
using System.Linq;
using CYMENEX.SyvoRia;
using CYMENEX.Office.Internal;
using CYMENEX.Portable;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class WebFormsScrollBarAdapter : IPlatformSpecificScrollBarAdapter {
        public virtual void OnScroll(ScrollBarAdapter adapter, object sender, PortableScrollEventArgs e) {
            // The delta is taken before synchronizing. When EnsureSynchronizedCore returns true,
            // the same delta is applied from the new raw value: raw 100 and NewValue 110, resynced
            // to 50, raise a scroll from 50 to 60. The handler's NewValue is then copied back into
            // e.
            int delta = e.NewValue - adapter.GetRawScrollBarValue();
            if (adapter.EnsureSynchronizedCore()) {
                PortableScrollEventArgs newArgs = new PortableScrollEventArgs(e.Type, adapter.GetRawScrollBarValue(), adapter.GetRawScrollBarValue() + delta, e.ScrollOrientation);
                adapter.RaiseScroll(newArgs);
                e.NewValue = newArgs.NewValue;
            }
            else
                adapter.RaiseScroll(e);
        }
        public virtual void ApplyValuesToScrollBarCore(ScrollBarAdapter adapter) {
            // A Maximum above Int32.MaxValue gives a factor of at most 1/2, which keeps Maximum
            // times the factor below Int32.MaxValue so it fits the int cast. Otherwise the factor
            // is 1.
            adapter.Factor = adapter.Maximum > Int32.MaxValue ? 1.0 / (1 + adapter.Maximum / Int32.MaxValue) : 1.0;
            adapter.ScrollBar.BeginUpdate();
            try {
                adapter.ScrollBar.Minimum = (int)Math.Round(adapter.Factor * adapter.Minimum);
                adapter.ScrollBar.Maximum = (int)Math.Round(adapter.Factor * adapter.Maximum);
                adapter.ScrollBar.LargeChange = (int)Math.Round(adapter.Factor * adapter.LargeChange);
                adapter.ScrollBar.Value = (int)Math.Round(adapter.Factor * adapter.Value);
                adapter.ScrollBar.Enabled = adapter.Enabled;
            }
            finally {
                adapter.ScrollBar.EndUpdate();
            }
        }
        public int GetRawScrollBarValue(ScrollBarAdapter adapter) {
            return adapter.ScrollBar.Value;
        }
        public bool SetRawScrollBarValue(ScrollBarAdapter adapter, int value) {
            if (adapter.ScrollBar.Value != value) {
                adapter.ScrollBar.Value = value;
                adapter.Value = (long)Math.Round(value / adapter.Factor);
                return true;
            }
            return false;
        }
        public virtual int GetPageUpRawScrollBarValue(ScrollBarAdapter adapter) {
            return Math.Max(adapter.ScrollBar.Minimum, adapter.ScrollBar.Value - adapter.ScrollBar.LargeChange);
        }
        public virtual int GetPageDownRawScrollBarValue(ScrollBarAdapter adapter) {
            // Maximum - LargeChange + 1 is the last position at which a full page fits. For
            // example, Maximum 100 and LargeChange 10 cap the result at 91.
            // CreateLastScrollEventArgs uses the same position.
            return Math.Min(adapter.ScrollBar.Maximum - adapter.ScrollBar.LargeChange + 1, adapter.ScrollBar.Value + adapter.ScrollBar.LargeChange);
        }
        public virtual PortableScrollEventArgs CreateLastScrollEventArgs(ScrollBarAdapter adapter) {
            return new PortableScrollEventArgs(PortableScrollEventType.Last, adapter.ScrollBar.Maximum - adapter.ScrollBar.LargeChange + 1);
        }
    }
}
