/*
 * Vertical and horizontal scroll controllers for the web view that work directly in raw scroll bar
 * units and differ only in their base class. EndScroll events are rejected. The delta is the
 * event's NewValue minus the current raw value. A new value is written both to the scroll bar
 * through SetRawScrollBarValue and back into the event's NewValue.
 */
using System;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office.Internal;
using CYMENEX.Portable;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class WebFormsSpreadsheetViewVerticalScrollController : SpreadsheetViewVerticalScrollController {
        public WebFormsSpreadsheetViewVerticalScrollController(SpreadsheetView view) : base(view) {
        }
        protected internal override bool IsScrollTypeValid(PortableScrollEventArgs e) {
            // Only EndScroll is filtered out; every other event type is processed as a scroll.
            return e.Type != PortableScrollEventType.EndScroll;
        }
        protected internal override int CalculateScrollDelta(PortableScrollEventArgs e) {
            // For example, a NewValue of 40 with a raw value of 25 gives a delta of 15.
            return e.NewValue - ScrollBarAdapter.GetRawScrollBarValue();
        }
        protected internal override void ApplyNewScrollValue(int value) {
            ScrollBarAdapter.SetRawScrollBarValue(value);
        }
        protected internal override void ApplyNewScrollValueToScrollEventArgs(PortableScrollEventArgs e, int value) {
            e.NewValue = value;
        }
    }
    public class WebFormsSpreadsheetViewHorizontalScrollController : SpreadsheetViewHorizontalScrollController {
        public WebFormsSpreadsheetViewHorizontalScrollController(SpreadsheetView view) : base(view) {
        }
        protected internal override bool IsScrollTypeValid(PortableScrollEventArgs e) {
            return e.Type != PortableScrollEventType.EndScroll;
        }
        protected internal override int CalculateScrollDelta(PortableScrollEventArgs e) {
            return e.NewValue - ScrollBarAdapter.GetRawScrollBarValue();
        }
        protected internal override void ApplyNewScrollValue(int value) {
            ScrollBarAdapter.SetRawScrollBarValue(value);
        }
        protected internal override void ApplyNewScrollValueToScrollEventArgs(PortableScrollEventArgs e, int value) {
            e.NewValue = value;
        }
    }
}
