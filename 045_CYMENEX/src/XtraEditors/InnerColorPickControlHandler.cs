/*
 * Turns mouse and keyboard input on the color pick control into hot-object updates and value
 * posting. Mouse events update the owner's view info. A press records a hit test, and the matching
 * release runs the click against whatever lies under the release point. Key presses go first to
 * the keyboard handler, which moves the hot object, and Enter or Space then posts whatever is hot.
 * Posting a color item first raises the owner's changing event, which can stop the selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors {
    public class InnerColorPickControlHandler : IDisposable {
        InnerColorPickControl owner;
        /// <summary>
        /// Hit info from the last press inside the control. Null means no press is pending, so a
        /// release with no earlier press, or one after the pointer left, does not click.
        /// </summary>
        InnerColorPickControlHitInfo mouseDownHitInfo;
        InnerColorPickControlKeyboardHandler keyboardHandler;

        public InnerColorPickControlHandler(InnerColorPickControl owner) {
            this.owner = owner;
            this.mouseDownHitInfo = null;
            this.keyboardHandler = CreateKeyboardHandler(owner);
        }

        protected virtual InnerColorPickControlKeyboardHandler CreateKeyboardHandler(InnerColorPickControl owner) {
            return new InnerColorPickControlKeyboardHandler(owner);
        }

        public virtual void OnMouseDown(MouseEventArgs e) {
            this.mouseDownHitInfo = CalcHitInfo(e.Location);
            Owner.GetViewInfo().UpdateState(e.Location);
        }

        public virtual void OnMouseUp(MouseEventArgs e) {
            Owner.GetViewInfo().UpdateState(e.Location);
            if(this.mouseDownHitInfo != null) {
                // The click is resolved at the release location, not at the press location stored
                // in mouseDownHitInfo.
                CheckItemClick(e.Location);
            }
            this.mouseDownHitInfo = null;
        }

        public virtual void OnMouseMove(MouseEventArgs e) {
            Owner.GetViewInfo().CheckHotObject(e.Location);
        }

        public virtual void OnMouseEnter(EventArgs e) {
            Owner.GetViewInfo().CheckHotObject();
        }

        public virtual void OnMouseLeave(EventArgs e) {
            Owner.GetViewInfo().ResetHotObject();
            // Leaving drops the pending press, so a later release does not count as a click.
            this.mouseDownHitInfo = null;
        }

        protected InnerColorPickControlHitInfo CalcHitInfo(Point pt) {
            return Owner.GetViewInfo().CalcHitInfo(pt);
        }

        protected InnerColorPickControlKeyboardHandler KeyboardHandler {
            get { return keyboardHandler; }
        }

        public virtual void OnKeyDown(KeyEventArgs e) {
            // Navigation runs before posting, so Enter or Space act on the hot object as it stands
            // after the move.
            KeyboardHandler.OnKeyDown(e);
            if(IsPostKey(e)) {
                DoPostValue();
            }
        }

        protected virtual bool IsPostKey(KeyEventArgs e) {
            return e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space;
        }

        protected virtual void CheckItemClick(Point pt) {
            DoPostValue(CalcHitInfo(pt));
        }

        protected virtual void DoPostValue() {
            // The automatic and More buttons are tested with HasFlag, so a state that carries
            // other flags besides Hot still counts. A hot color item is checked and posted
            // afterwards either way.
            if(Owner.ViewInfo.AutomaticButtonState.HasFlag(ObjectState.Hot)) {
                Owner.ApplyAutomaticColor();
                Owner.OnAutomaticButtonClick(EventArgs.Empty);
            }
            else if(Owner.ViewInfo.MoreButtonState.HasFlag(ObjectState.Hot))
                Owner.OnMoreButtonClick(EventArgs.Empty);
            ColorItemInfo info = Owner.ViewInfo.GetHotColorItem();
            if(info == null) return;
            // A true result from the changing event cancels the selection.
            if(RaiseColorChanging(info)) return;
            Owner.DoSetSelectedColor(info);
        }

        protected virtual void DoPostValue(InnerColorPickControlHitInfo hitInfo) {
            // The More button only raises its click event; unlike the automatic button, it applies
            // no color.
            if(hitInfo.HitTest == InnerColorPickControlHitTest.MoreButton)
                Owner.OnMoreButtonClick(EventArgs.Empty);
            if(hitInfo.HitTest == InnerColorPickControlHitTest.ColorItem) {
                if(RaiseColorChanging(hitInfo.ColorItem)) return;
                Owner.DoSetSelectedColor(hitInfo.ColorItem);
            }
            if(hitInfo.HitTest == InnerColorPickControlHitTest.AutomaticButton) {
                Owner.ApplyAutomaticColor();
                Owner.OnAutomaticButtonClick(EventArgs.Empty);
            }
        }

        protected bool RaiseColorChanging(ColorItemInfo itemInfo) {
            // Carries both the currently selected item and the proposed one, so the owner's
            // handlers can compare them.
            InnerColorPickControlSelectedColorChangingEventArgs args = new InnerColorPickControlSelectedColorChangingEventArgs(Owner.SelectedColorItem, itemInfo.ColorItem);
            return Owner.OnSelectedColorChanging(args);
        }

        public InnerColorPickControl Owner {
            get { return owner; }
        }
        public void Dispose() {
            Dispose(true);
        }

        /// <summary>
        /// Releases nothing here; subclasses can override it to free their own resources.
        /// </summary>
        protected virtual void Dispose(bool disposing) {}
    }
}
