/*
 * Routes the owner list box's mouse and key events through a small state machine. Each event first
 * refreshes the hit-test results: PressInfo records where the button went down, and HitInfo
 * records where the pointer is now. A current state is then chosen: the resize state for a press
 * on a header edge, otherwise the selection state. The event is forwarded to that state's
 * handlers. After each MouseUp the selection state becomes current again and PressInfo is cleared.
 * Dispose unhooks the events and disposes the states, and it can be repeated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraEditors.Popup;

namespace CYMENEX.XtraEditors {
    internal class MultiColumnListBoxHandler : IDisposable {
        /// <summary>
        /// One instance of each state, created once in the constructor. State is null until the
        /// first event and afterwards always refers to one of these.
        /// </summary>
        List<MultiColumnListBoxHandlerState> states;
        public MultiColumnListBoxHandler(MultiColumnListBox owner) {
            Owner = owner;
            states = CreateStates();
            PressInfo = new LookUpPopupHitTest();
            HitInfo = new LookUpPopupHitTest();
            SubscribeOnEvents();
        }
        public void Dispose() {
            UnsubscribeOnEvents();
            // Walking backwards lets Remove drop the current item without shifting the indexes
            // still to be visited.
            for(int i = states.Count - 1; i >= 0; i--) {
                states[i].Dispose();
                states.Remove(states[i]);
            }
            // Clearing Owner makes a later UnsubscribeOnEvents return early, so a second Dispose
            // does nothing.
            Owner = null;
        }
        public MultiColumnListBoxHandlerState State { get; private set; }
        public LookUpPopupHitTest PressInfo { get; private set; }
        public LookUpPopupHitTest HitInfo { get; private set; }
        public MultiColumnListBox Owner { get; private set; }

        protected void SubscribeOnEvents() {
            Owner.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(ProcessMouseDoubleClick);
            Owner.MouseDown += new System.Windows.Forms.MouseEventHandler(ProcessMouseDown);
            Owner.MouseUp += new System.Windows.Forms.MouseEventHandler(ProcessMouseUp);
            Owner.MouseMove += new System.Windows.Forms.MouseEventHandler(ProcessMouseMove);
            Owner.MouseLeave += new EventHandler(ProcessMouseLeave);
            Owner.MouseWheel += new System.Windows.Forms.MouseEventHandler(ProcessMouseWheel);
            Owner.KeyDown += new System.Windows.Forms.KeyEventHandler(ProcessKeyDown);
        }
        protected void UnsubscribeOnEvents() {
            if(Owner == null) return;
            // A fresh delegate still removes the handler added in SubscribeOnEvents, because
            // delegate equality compares target and method.
            Owner.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(ProcessMouseDoubleClick);
            Owner.MouseDown -= new System.Windows.Forms.MouseEventHandler(ProcessMouseDown);
            Owner.MouseUp -= new System.Windows.Forms.MouseEventHandler(ProcessMouseUp);
            Owner.MouseMove -= new System.Windows.Forms.MouseEventHandler(ProcessMouseMove);
            Owner.MouseLeave -= new EventHandler(ProcessMouseLeave);
            Owner.MouseWheel -= new System.Windows.Forms.MouseEventHandler(ProcessMouseWheel);
            Owner.KeyDown -= new System.Windows.Forms.KeyEventHandler(ProcessKeyDown);
        }
        List<MultiColumnListBoxHandlerState> CreateStates() {
            List<MultiColumnListBoxHandlerState> result = new List<MultiColumnListBoxHandlerState>();
            result.AddRange(new MultiColumnListBoxHandlerState[] {
                new MultiColumnListBoxRegularState(this),
                new MultiColumnListBoxResizeState(this),
                new MultiColumnListBoxSelectionState(this),
            });
            return result;
        }
        /// <summary>
        /// HitInfo must be refreshed before SelectState reads it. The reset runs last so the resize
        /// state still sees this MouseUp's PressInfo.Index before it is cleared.
        /// </summary>
        public void ProcessEvent(EventType eventType, EventArgs ea) {
            UpdateState(eventType, ea, false);
            if(State != null) {
                State.ProcessEvent(eventType, ea);
            }
            ResetState(eventType, ea);
        }
        void ResetState(EventType eventType, EventArgs ea) {
            // Any drag ends on release: the next events go to the selection state until another
            // MouseDown picks a state.
            if(eventType == EventType.MouseUp) {
                State = states.FirstOrDefault(x => x is MultiColumnListBoxSelectionState);
                PressInfo.Reset();
            }
        }
        protected void UpdateState(EventType eventType, EventArgs ea, bool eventHandled) {
            UpdateMouseHitInfos(eventType, ea as MouseEventArgs, eventHandled);
            SelectState(eventType, ea, eventHandled);
        }
        protected void UpdateMouseHitInfos(EventType eventType, MouseEventArgs ea, bool eventHandled) {
            if(ea == null) return;
            MultiColumnListBoxSelectionState st = State as MultiColumnListBoxSelectionState;
            System.Drawing.Point location = ea.Location;
            // While a multi-selection drag leaves the client area, X is pinned to 10 and Y is
            // kept. The hit test is then made near the left edge at the pointer's height.
            if(st != null && st.MultiSelectionProcessing && Owner != null) {
                if(!Owner.ClientRectangle.Contains(location)) {
                    location.X = 10;
                }
            }
            if(!eventHandled) {
                // PressInfo changes only on a press, so it keeps the pressed header or row for the
                // whole drag, while HitInfo follows every mouse event.
                if(eventType == EventType.MouseDown || eventType == EventType.MouseDoubleClick) {
                    PressInfo = GetHitTest(location);
                }
                HitInfo = GetHitTest(location);
            } else {
                if(eventType == EventType.MouseUp) {
                    PressInfo.Reset();
                }
            }
            // The SizeWE cursor shows whenever the pointer is over a header edge, even without a
            // press.
            if(HitInfo.HitType == LookUpPopupHitType.HeaderEdge) {
                System.Windows.Forms.Cursor.Current = Cursors.SizeWE;
            } else {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        protected virtual void SelectState(EventType eventType, EventArgs ea, bool eventHandled) {
            // The state changes only on MouseDown, or when none is set yet. A move or wheel event
            // therefore never switches the state mid-drag.
            if(eventType != EventType.MouseDown && State != null) return;
            if(HitInfo.HitType == LookUpPopupHitType.HeaderEdge && eventType == EventType.MouseDown) {
                State = states.FirstOrDefault(x => x is MultiColumnListBoxResizeState);
            } else {
                State = states.FirstOrDefault(x => x is MultiColumnListBoxSelectionState);
            }
        }
        protected virtual void ProcessMouseDoubleClick(object sender, MouseEventArgs e) {
            if((e.Button & System.Windows.Forms.MouseButtons.Left) == 0) return;
            ProcessEvent(EventType.MouseDoubleClick, e);
        }
        protected virtual void ProcessMouseDown(object sender, MouseEventArgs e) {
            // Only left or right presses are processed; middle and extra buttons are ignored.
            if(((e.Button & System.Windows.Forms.MouseButtons.Left) == 0) && ((e.Button & System.Windows.Forms.MouseButtons.Right) == 0)) return;
            if(!Owner.UseUserMouseProcessing) {
                Owner.Select();
            }
            ProcessEvent(EventType.MouseDown, e);
            // Capture is taken after processing so that moves and the release outside the control
            // still arrive. ProcessMouseUp releases it.
            Owner.Capture = true;
        }
        protected virtual void ProcessMouseUp(object sender, MouseEventArgs e) {
            ProcessEvent(EventType.MouseUp, e);
            Owner.Capture = false;
        }
        protected virtual void ProcessMouseMove(object sender, MouseEventArgs e) {
            // Moves already marked handled are skipped.
            if(e is CYMENEX.Utils.DXMouseEventArgs && (e as CYMENEX.Utils.DXMouseEventArgs).Handled) return;
            ProcessEvent(EventType.MouseMove, e);
        }
        protected virtual void ProcessMouseLeave(object sender, EventArgs e) {
            ProcessEvent(EventType.MouseLeave, e);
        }
        protected virtual void ProcessMouseWheel(object sender, MouseEventArgs e) {
            ProcessEvent(EventType.MouseWheel, e);
        }
        protected virtual void ProcessKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            ProcessEvent(EventType.KeyDown, e);
        }
        LookUpPopupHitTest GetHitTest(System.Drawing.Point pt) {
            return Owner.ViewInfo.GetHitTest(pt);
        }
    }
}
