/*
 * Maps navigation keys to moves of the hot object. The layout has the automatic button above the
 * color grid and the More button below it. Up and Down pass through the grid rows, step onto the
 * buttons at the top and bottom edges, and wrap between the two buttons. Left and Right wrap
 * within a row. Home and PageUp jump straight to the automatic button, and End and PageDown to the
 * More button. Each move resets the view info's states, marks one target hot and invalidates the
 * owner so it repaints.
 */
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors {
    public class InnerColorPickControlKeyboardHandler {
        InnerColorPickControl owner;
        InnerColorPickControlColorItemNavigationHelper navHelper;
        public InnerColorPickControlKeyboardHandler(InnerColorPickControl owner) {
            this.owner = owner;
            this.navHelper = new InnerColorPickControlColorItemNavigationHelper(Owner);
        }

        public virtual void OnKeyDown(KeyEventArgs e) {
            switch(e.KeyCode) {
                case Keys.Up: DoMoveUp(); break;
                case Keys.Down: DoMoveDown(); break;
                case Keys.Left: DoMoveLeft(); break;
                case Keys.Right: DoMoveRight(); break;
                case Keys.Home: DoMoveHome(); break;
                case Keys.End: DoMoveEnd(); break;
                case Keys.PageUp: DoMovePageUp(); break;
                case Keys.PageDown: DoMovePageDown(); break;
            }
        }

        public virtual void DoMoveUp() {
            // When nothing is hot yet, or the automatic button is hot or selected, Up wraps to the
            // More button at the bottom.
            if(!IsHotObjectInitialized || ViewInfo.AutomaticButtonState == ObjectState.Hot || ViewInfo.AutomaticButtonState == ObjectState.Selected) {
                DoSetMoreColorsButton();
                return;
            }
            if(ViewInfo.MoreButtonState == ObjectState.Hot) {
                // From the More button, Up goes to the rightmost item of the bottom row; with an
                // empty grid nothing changes.
                ColorItemInfo info1 = navHelper.GetBottomItem();
                if(info1 != null) {
                    DoSetColorItem(info1);
                    return;
                }
            }
            else {
                // From the top grid row, Up leaves the grid and lands on the automatic button.
                if(navHelper.HotItemInTopRow()) {
                    DoSetAutomaticButton();
                    return;
                }
                ColorItemInfo info = navHelper.MoveUp();
                if(info != null)
                    DoSetColorItem(info);
            }
        }

        public virtual void DoMoveDown() {
            // When nothing is hot yet, or the More button is hot, Down wraps to the automatic
            // button.
            if(!IsHotObjectInitialized || ViewInfo.MoreButtonState == ObjectState.Hot || ViewInfo.AutomaticButtonState == ObjectState.Selected) {
                DoSetAutomaticButton();
                return;
            }
            if(ViewInfo.AutomaticButtonState == ObjectState.Hot) {
                // From the automatic button, Down enters the grid at the middle item of row 1.
                ColorItemInfo info1 = navHelper.TopItem();
                if(info1 != null) {
                    DoSetColorItem(info1);
                    return;
                }
            }
            else {
                if(navHelper.HotItemInLastRow()) {
                    DoSetMoreColorsButton();
                    return;
                }
                ColorItemInfo info = navHelper.MoveDown();
                if(info != null)
                    DoSetColorItem(info);
            }
        }

        public virtual void DoMoveLeft() {
            if(!IsHotObjectInitialized || ViewInfo.AutomaticButtonState == ObjectState.Selected) {
                DoSetMoreColorsButton();
                return;
            }
            // Left and Right act only on a hot color item, so they do nothing while the More or
            // automatic button is merely hot.
            if(navHelper.HasSelectedItem()) {
                ColorItemInfo info = navHelper.MoveLeft();
                DoSetColorItem(info);
            }
        }

        public virtual void DoMoveRight() {
            if(!IsHotObjectInitialized || ViewInfo.AutomaticButtonState == ObjectState.Selected) {
                DoSetAutomaticButton();
                return;
            }
            if(navHelper.HasSelectedItem()) {
                ColorItemInfo info = navHelper.MoveRight();
                DoSetColorItem(info);
            }
        }

        public virtual void DoMoveHome() {
            DoSetAutomaticButton();
        }

        public virtual void DoMoveEnd() {
            DoSetMoreColorsButton();
        }

        public void DoMovePageUp() {
            DoSetAutomaticButton();
        }

        public void DoMovePageDown() {
            DoSetMoreColorsButton();
        }
        protected virtual void DoSetAutomaticButton() {
            ViewInfo.ResetStates(true);
            ViewInfo.SetAutomaticButtonState(ObjectState.Hot);
            Owner.Invalidate();
        }

        protected virtual void DoSetMoreColorsButton() {
            ViewInfo.ResetStates(true);
            ViewInfo.SetMoreButtonState(ObjectState.Hot);
            Owner.Invalidate();
        }

        protected virtual void DoSetColorItem(ColorItemInfo colorItem) {
            ViewInfo.ResetStates(true);
            colorItem.SetState(ObjectState.Hot);
            Owner.Invalidate();
        }

        public InnerColorPickControlViewInfo ViewInfo {
            get { return Owner.ViewInfo; }
        }

        /// <summary>
        /// This is true once the view info reports a hot object; until then the first arrow press
        /// lands on one of the buttons.
        /// </summary>
        protected bool IsHotObjectInitialized {
            get { return ViewInfo.IsHotObjectInitialized(); }
        }

        public InnerColorPickControl Owner {
            get { return owner; }
        }
    }
}
