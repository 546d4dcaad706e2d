/*
 * Adapts the horizontal spreadsheet scroll controller to WinForms, measuring deltas against the
 * adapter's raw int scroll bar value and writing new positions back as raw values.
 */
using System;
using CYMENEX.Portable;

namespace CYMENEX.SyvoRia.Internal {
    public class WinFormsSpreadsheetViewHorizontalScrollController : SpreadsheetViewHorizontalScrollController {
        public WinFormsSpreadsheetViewHorizontalScrollController(SpreadsheetView view) : base(view) { }
        protected override bool IsScrollTypeValid(PortableScrollEventArgs e) {
            // EndScroll events are rejected and every other type passes.
            return e.Type != PortableScrollEventType.EndScroll;
        }
        protected override int CalculateScrollDelta(PortableScrollEventArgs e) {
            // The delta is the requested position minus the current raw one: raw 10 and NewValue
            // 13 give 3.
            return e.NewValue - ScrollBarAdapter.GetRawScrollBarValue();
        }
        protected override void ApplyNewScrollValue(int value) {
            ScrollBarAdapter.SetRawScrollBarValue(value);
        }
        protected override void ApplyNewScrollValueToScrollEventArgs(PortableScrollEventArgs e, int value) {
            e.NewValue = value;
        }
    }
}
