/*
 * Event-handling states for the multi-column list box handler. Each state builds a map from event
 * type to handler at construction by asking AttachHandlerOn about every EventType value, and
 * ProcessEvent dispatches only events that have an entry. Press and hit information are read live
 * from the shared handler. The regular state scrolls on the mouse wheel. The resize state draws a
 * reversible vertical line while a header edge is dragged, then applies the new width on release,
 * re-sorts if the sort header changed, and updates the layout.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraEditors.Popup;

namespace CYMENEX.XtraEditors {
    internal abstract class MultiColumnListBoxHandlerState : IDisposable {
        MultiColumnListBoxHandler handlerCore;
        protected abstract EventHandler AttachHandlerOn(EventType eventType);
        public MultiColumnListBox Owner { get { return handlerCore.Owner; } }
        public LookUpPopupHitTest PressInfo { get { return handlerCore.PressInfo; } }
        public LookUpPopupHitTest HitInfo { get { return handlerCore.HitInfo; } }
        protected LookUpPopupHitTest LastHotInfo { get; set; }
        public Dictionary<EventType, EventHandler> EventHandlers { get; private set; }
        public MultiColumnListBoxHandlerState(MultiColumnListBoxHandler handler) {
            handlerCore = handler;
            EventHandlers = new Dictionary<EventType, EventHandler>();
            // This runs from the base constructor, so AttachHandlerOn overrides execute before the
            // derived constructor body and must not depend on it.
            EnsureEventHandlers();
        }
        public virtual void Dispose() {
        }
        protected void EnsureEventHandlers() {
            foreach(EventType eventType in (EventType[])Enum.GetValues(typeof(EventType))) {
                EventHandler eh = AttachHandlerOn(eventType);
                if(eh != null) {
                    EventHandlers.Add(eventType, eh);
                }
            }
        }
        public void ProcessEvent(EventType eventType, EventArgs ea) {
            if(!ResolveEvent(eventType)) return;
            // The state itself is passed as the sender.
            EventHandlers[eventType](this, ea);
        }
        public bool ResolveEvent(EventType eventType) {
            return EventHandlers.ContainsKey(eventType);
        }
        protected LookUpPopupHitTest GetHitTest(System.Drawing.Point pt) {
            return Owner.ViewInfo.GetHitTest(pt);
        }
    }
    internal class MultiColumnListBoxRegularState : MultiColumnListBoxHandlerState {
        public MultiColumnListBoxRegularState(MultiColumnListBoxHandler handler) : base(handler) { }
        protected override EventHandler AttachHandlerOn(EventType eventType) {
            if(eventType == EventType.MouseWheel) {
                return (_, ea) => ProcessMouseWheel(ea as System.Windows.Forms.MouseEventArgs);
            }
            return null;
        }
        void ProcessMouseWheel(System.Windows.Forms.MouseEventArgs e) {
            CYMENEX.Utils.DXMouseEventArgs ea = CYMENEX.Utils.DXMouseEventArgs.GetMouseArgs(e);
            try {
                // The finally block makes Sync run on every path, including this early return.
                if(ea.Handled || !Owner.Properties.AllowMouseWheel) return;
                ea.Handled = true;
                // Only the sign of Delta matters. With three scroll lines set, one wheel-up notch
                // moves TopIndex by -3 and one notch down by +3, whatever the delta's size.
                Owner.TopIndex += (ea.Delta > 0 ? -System.Windows.Forms.SystemInformation.MouseWheelScrollLines : System.Windows.Forms.SystemInformation.MouseWheelScrollLines);
            } finally {
                ea.Sync();
            }
        }
    }
    internal class MultiColumnListBoxResizeState : MultiColumnListBoxHandlerState {
        /// <summary>
        /// X of the reversible line currently on screen, kept so it can be drawn again to erase it.
        /// It is set to -10000 after a release.
        /// </summary>
        int lineX;
        public MultiColumnListBoxResizeState(MultiColumnListBoxHandler handler) : base(handler) { }
        public MultiColumnListBoxViewInfo ViewInfo { get { return Owner.ViewInfo; } }
        public CYMENEX.XtraEditors.ListControls.LookUpListDataAdapter DataAdapter { get { return Owner.Properties.DataAdapter; } }
        /// <summary>
        /// True only while the press began on a header edge, so moves after other presses draw
        /// nothing.
        /// </summary>
        public bool IsSizing { get { return PressInfo.HitType == LookUpPopupHitType.HeaderEdge; } }
        protected override EventHandler AttachHandlerOn(EventType eventType) {
            if(eventType == EventType.MouseDown) {
                return (_, ea) => ProcessMouseDown(ea as System.Windows.Forms.MouseEventArgs);
            }
            if(eventType == EventType.MouseMove) {
                return (_, ea) => ProcessMouseMove(ea as System.Windows.Forms.MouseEventArgs);
            }
            if(eventType == EventType.MouseUp) {
                return (_, ea) => ProcessMouseUp(ea as System.Windows.Forms.MouseEventArgs);
            }
            return null;
        }
        void ProcessMouseDown(System.Windows.Forms.MouseEventArgs e) {
            SetSizingLine(e.X, false);
        }
        void ProcessMouseUp(System.Windows.Forms.MouseEventArgs e) {
            SetSizingLine(e.X, false);
            // The release X is clamped between the minimum and maximum possible right coordinates,
            // and the header's current right is subtracted. Example: right 100, min 40, max 300
            // and release at 20 gives 40 - 100 = -60.
            ResizeHeader(PressInfo.Index, Math.Min(Math.Max(e.X, ViewInfo.GetMinPossibleRightCoord(PressInfo.Index)), ViewInfo.GetMaxPossibleRightCoord(PressInfo.Index)) - ViewInfo.GetRightCoord(PressInfo.Index));
            lineX = -10000;
        }
        void ProcessMouseMove(System.Windows.Forms.MouseEventArgs e) {
            if(IsSizing) SetSizingLine(e.X, true);
        }
        void SetSizingLine(int x, bool erasePrev) {
            CYMENEX.XtraEditors.Popup.LookUpColumnHeaderObjectInfoArgs hi = (CYMENEX.XtraEditors.Popup.LookUpColumnHeaderObjectInfoArgs)ViewInfo.Headers[PressInfo.Index];
            // The line stays at least 5 px right of the header's left edge and spans the grid's
            // height.
            System.Drawing.Point left = new System.Drawing.Point(((CYMENEX.Utils.Drawing.GraphicsInfoArgs)hi).Bounds.Left + 5, ViewInfo.GridRect.Top);
            System.Drawing.Point right = new System.Drawing.Point(ViewInfo.GetMaxPossibleRightCoord(PressInfo.Index), ViewInfo.GridRect.Bottom);
            System.Drawing.Point lineBias = new System.Drawing.Point(x, 0);
            // This clamps x into [left.X, right.X]. Example: header left 50 and x = 30 give 55.
            lineBias = new System.Drawing.Point(Math.Max(left.X, Math.Min(lineBias.X, right.X)), lineBias.Y);
            if(erasePrev) {
                // Drawing the reversible line again at the old X removes the previous one.
                CYMENEX.XtraEditors.Drawing.SplitterLineHelper.Default.DrawReversibleLine(Owner.Handle, new System.Drawing.Point(lineX, left.Y), new System.Drawing.Point(lineX, right.Y));
            }
            lineX = lineBias.X;
            CYMENEX.XtraEditors.Drawing.SplitterLineHelper.Default.DrawReversibleLine(Owner.Handle, new System.Drawing.Point(lineX, left.Y), new System.Drawing.Point(lineX, right.Y));
        }
        void ResizeHeader(int headerIndex, int cx) {
            Owner.ViewInfo.ResizeHeader(headerIndex, cx);
            // After resizing, if the view info's sort header differs from the SortColumnIndex
            // property, the data is re-sorted by that header's column. A null header is skipped.
            if(ViewInfo.SortHeaderIndex != Owner.Properties.SortColumnIndex) {
                CYMENEX.XtraEditors.Popup.LookUpColumnHeaderObjectInfoArgs header = (CYMENEX.XtraEditors.Popup.LookUpColumnHeaderObjectInfoArgs)ViewInfo.GetHeaderInfo(ViewInfo.SortHeaderIndex);
                if(header != null) {
                    DataAdapter.SortByColumn(header.Column);
                }
            }
            Owner.LayoutChanged();
        }
    }
}
