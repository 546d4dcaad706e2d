/*
 * Maps a ScrollBarAdapter's logical range, whose Maximum may exceed int.MaxValue, onto the
 * int-based WinForms scroll bar through Factor. ApplyValuesToScrollBarCore sets Factor and pushes
 * the scaled values to the control. SetRawScrollBarValue goes the other way and divides a raw
 * position by Factor. The page helpers and the last-position helper work only on raw control
 * values.
 */
using System;
using CYMENEX.XtraEditors;
using CYMENEX.Office.Internal;
using CYMENEX.Portable;

namespace CYMENEX.SyvoRia.Internal {
    public class WinFormsScrollBarAdapter : IPlatformSpecificScrollBarAdapter {
        public virtual void OnScroll(ScrollBarAdapter adapter, object sender, PortableScrollEventArgs e) {
            // The delta is measured against the raw value before EnsureSynchronizedCore. On true,
            // the event is rebuilt around the raw value read afterwards: raw 40 and NewValue 45
            // give a delta of 5, and if syncing moves raw to 60, the event asks for 65.
            int deltaFromScrollBar = e.NewValue - adapter.GetRawScrollBarValue();
            if(adapter.EnsureSynchronizedCore()) {
                PortableScrollEventArgs ea = new PortableScrollEventArgs(e.Type, adapter.GetRawScrollBarValue(), adapter.GetRawScrollBarValue() + deltaFromScrollBar, e.ScrollOrientation);
                adapter.RaiseScroll(ea);
                e.NewValue = ea.NewValue;
            } else {
                adapter.RaiseScroll(e);
            }
        }
        public virtual void ApplyValuesToScrollBarCore(ScrollBarAdapter adapter) {
            // Factor keeps the scaled Maximum below int.MaxValue: a Maximum of 4,294,967,294
            // (twice int.MaxValue) gives a Factor of 1/3 and a scaled Maximum of about
            // 1,431,655,765.
            if(adapter.Maximum > int.MaxValue)
                adapter.Factor = 1.0 / (1 + adapter.Maximum / int.MaxValue);
            else
                adapter.Factor = 1;
            adapter.ScrollBar.BeginUpdate();
            try {
                adapter.ScrollBar.Minimum = (int)Math.Round(adapter.Factor * adapter.Minimum);
                adapter.ScrollBar.Maximum = (int)Math.Round(adapter.Factor * adapter.Maximum);
                adapter.ScrollBar.LargeChange = (int)Math.Round(adapter.Factor * adapter.LargeChange);
                adapter.ScrollBar.Value = (int)Math.Round(adapter.Factor * adapter.Value);
                adapter.ScrollBar.Enabled = adapter.Enabled;
            } finally {
                adapter.ScrollBar.EndUpdate();
            }
        }
        public int GetRawScrollBarValue(ScrollBarAdapter adapter) {
            return adapter.ScrollBar.Value;
        }
        public bool SetRawScrollBarValue(ScrollBarAdapter adapter, int value) {
            if(adapter.ScrollBar.Value != value) {
                adapter.ScrollBar.Value = value;
                // Dividing by Factor recovers the logical Value, so raw 100 with a Factor of 0.5
                // gives 200; an unchanged value returns false and changes nothing.
                adapter.Value = (long)Math.Round(value / adapter.Factor);
                return true;
            }
            return false;
        }
        public virtual int GetPageUpRawScrollBarValue(ScrollBarAdapter adapter) {
            return Math.Max(adapter.ScrollBar.Minimum, adapter.ScrollBar.Value - adapter.ScrollBar.LargeChange);
        }
        public virtual int GetPageDownRawScrollBarValue(ScrollBarAdapter adapter) {
            // The cap Maximum - LargeChange + 1 is the highest value where a full page fits. With
            // Maximum 100, LargeChange 10 and Value 85, min(91, 95) gives 91.
            return Math.Min(adapter.ScrollBar.Maximum - adapter.ScrollBar.LargeChange + 1, adapter.ScrollBar.Value + adapter.ScrollBar.LargeChange);
        }
        public virtual PortableScrollEventArgs CreateLastScrollEventArgs(ScrollBarAdapter adapter) {
            return new PortableScrollEventArgs(PortableScrollEventType.Last, adapter.ScrollBar.Maximum - adapter.ScrollBar.LargeChange + 1);
        }
    }
}
