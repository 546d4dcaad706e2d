/*
 * Turns mouse events of a step progress bar into hover, press, selection and hyperlink behavior.
 * Each entry point goes through OnMouseAction, which first lets the control run its own action and
 * stops if that marks the event handled. Press and release are tracked in the control's view info:
 * a press records pressed info, and a release over the same item selects it. Hot, pressed and
 * selection work runs only when allowInteractivity is set. The hand cursor and hyperlink clicks
 * depend instead on HTML text being enabled.
 */
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text.Internal;
using CYMENEX.XtraEditors.ViewInfo;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors {
    public class StepProgressBarHandler {
        readonly StepProgressBar owner;
        /// <summary>
        /// Set from inside the assembly. When it is false, mouse moves, presses, releases and
        /// leaving do not touch hot or pressed state.
        /// </summary>
        internal bool allowInteractivity;
        public StepProgressBarHandler(StepProgressBar owner) {
            this.owner = owner;
        }
        internal void OnMouseLeave(EventArgs e, Action<DXMouseEventArgs> controlAction) {
            OnMouseAction(e, OnMouseLeaveCore, controlAction);
        }
        void OnMouseLeaveCore(DXMouseEventArgs e) {
            if(allowInteractivity) {
                ViewInfo.ResetPressedInfo();
                ViewInfo.ResetHotInfo();
            }
        }
        internal void OnMouseMove(EventArgs e, Action<DXMouseEventArgs> controlAction) {
            OnMouseAction(e, OnMouseMoveCore, controlAction);
        }
        void OnMouseMoveCore(DXMouseEventArgs e) {
            // The cursor update runs before the interactivity check, so links show a hand cursor
            // even when items are not interactive.
            UpdateHyperlinkCursor(e);
            if(allowInteractivity) {
                ViewInfo.CalcHotInfo(e.Location);
            }
        }
        internal void OnMouseDown(EventArgs e, Action<DXMouseEventArgs> controlAction) {
            OnMouseAction(e, OnMouseDownCore, controlAction);
        }
        void OnMouseDownCore(DXMouseEventArgs e) {
            if(allowInteractivity) {
                ViewInfo.CalcPressedInfo(e.Location);
            }
        }
        internal void OnMouseUp(EventArgs e, Action<DXMouseEventArgs> controlAction) {
            OnMouseAction(e, OnMouseUpCore, controlAction);
        }
        void OnMouseUpCore(DXMouseEventArgs e) {
            if(allowInteractivity) {
                TryItemClick(e);
            }
        }
        void TryItemClick(DXMouseEventArgs e) {
            StepProgressBarHitInfo pressedInfo = Owner.ViewInfo.PressedInfo;
            StepProgressBarHitInfo hitInfo = ViewInfo.CalcHitInfo(e.Location);
            // A click counts only when the press and the release hit the same item and the release
            // lands on its visual elements. Pressing item A and releasing on item B selects
            // nothing.
            if(pressedInfo.InItem && hitInfo.Item == pressedInfo.Item && hitInfo.InItemVisualElements) {
                Owner.SelectItem(hitInfo.Item);
            }
            // Pressed info is reset after every release, whether or not an item was selected, so
            // the next press starts clean.
            Owner.ViewInfo.ResetPressedInfo();
        }
        /// <summary>
        /// The event is wrapped once and shared by both actions, so Handled set by the control
        /// suppresses the handler. Sync runs in finally even if either action throws.
        /// </summary>
        void OnMouseAction(EventArgs e, Action<DXMouseEventArgs> handlerAction, Action<DXMouseEventArgs> controlAction) {
            DXMouseEventArgs ea = DXMouseEventArgs.GetMouseArgs(owner, e);
            try {
                controlAction(ea);
                if(ea.Handled) return;
                handlerAction(ea);
            } finally {
                ea.Sync();
            }
        }
        internal void OnMouseClick(MouseEventArgs ea, Action<DXMouseEventArgs> controlAction) {
            OnMouseAction(ea, OnMouseClickCore, controlAction);
        }
        void OnMouseClickCore(DXMouseEventArgs e) {
            TryClickHyperlink(e);
        }
        void TryClickHyperlink(MouseEventArgs ea) {
            StepProgressBarHitInfo hitInfo;
            StringBlock block;
            if(TryGetHyperlinkStringBlock(ea.Location, out block, out hitInfo)) {
                owner.RaiseItemHyperlinkClick(hitInfo, block, ea);
            }
        }
        Cursor prevCursor;
        void UpdateHyperlinkCursor(MouseEventArgs ea) {
            // Skipped while any button is held and in design mode, so dragging or designing never
            // swaps the cursor.
            if(ea.Button != MouseButtons.None || owner.IsDesignMode) return;
            StringBlock block;
            if(TryGetHyperlinkStringBlock(ea.Location, out block)) {
                // The control's own cursor is stored only on the first hyperlink hit. Moving
                // between links therefore keeps the original cursor to restore when the pointer
                // leaves them.
                if(prevCursor == null) prevCursor = owner.Cursor;
                owner.Cursor = DXCursors.GetCursor(Cursors.Hand);
            } else {
                if(prevCursor != null) owner.Cursor = prevCursor;
                prevCursor = null;
            }
        }
        bool TryGetHyperlinkStringBlock(Point point, out StringBlock hyperlinkStringBlock) {
            StepProgressBarHitInfo hitInfo;
            return TryGetHyperlinkStringBlock(point, out hyperlinkStringBlock, out hitInfo);
        }
        bool TryGetHyperlinkStringBlock(Point point, out StringBlock hyperlinkStringBlock, out StepProgressBarHitInfo hitInfo) {
            hyperlinkStringBlock = null;
            hitInfo = null;
            // Only DefaultBoolean.True enables links; Default and False both return false with
            // null outputs.
            if(owner.AllowHtmlText != DefaultBoolean.True) return false;
            // The point is moved into scrolled coordinates before hit testing and the link lookup.
            point = ViewInfo.GetPointWithScroll(point);
            hitInfo = ViewInfo.CalcHitInfo(point);
            if(hitInfo.ContentBlock == null || !(hitInfo.InCaption || hitInfo.InDescription)) return false;
            ITextCalculationStrategy strategy = hitInfo.InCaption ? hitInfo.ContentBlock.ViewInfo.GetCaptionTextCalculationStrategy()
                : hitInfo.ContentBlock.ViewInfo.GetDescriptionTextCalculationStrategy();
            hyperlinkStringBlock = strategy.GetLinkByPoint(point);
            return hyperlinkStringBlock != null;
        }
        protected StepProgressBarViewInfo ViewInfo { get { return Owner.ViewInfo; } }
        protected StepProgressBar Owner { get { return owner; } }
    }
}
