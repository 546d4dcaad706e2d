/*
 * Tracks which editor button has keyboard focus and turns Tab, Shift+Tab, arrow, Enter, Space,
 * Escape and mouse-down input into focus moves or button clicks. Hosts call a Should… query first
 * and then the matching handler. Grid and bar hosts use the key-down path for Tab, while
 * standalone and layout hosts use the dialog-key path. FocusedButton is the only state: non-null
 * means navigation is active, and it changes only through SetButtonFocus. In a grid, arrow moves
 * do not wrap, so keys at either edge fall through to the grid.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.KeyboardNavigation {
    public class ButtonEditButtonsNavigator {
        protected ButtonEdit Edit { get; }
        protected ButtonEditViewInfo ViewInfo => Edit.ViewInfo;
        protected RepositoryItemButtonEdit Properties => Edit.Properties;
        bool InnerEditorVisible => Properties.TextEditStyle != TextEditStyles.HideTextEditor;
        bool InGrid => Edit.InplaceType == InplaceType.Grid;
        bool InBars => Edit.InplaceType == InplaceType.Bars;
        bool InLayout => Edit.InplaceType == InplaceType.Layout;
        bool Standalone => Edit.InplaceType == InplaceType.Standalone;
        public EditorButton FocusedButton { get; private set; }
        public bool IsActivated => FocusedButton != null;

        public ButtonEditButtonsNavigator(ButtonEdit edit) {
            Edit = edit;
        }

        /// <summary>
        /// The inner editor loses focus only when going from no focused button to one, not when
        /// moving between buttons. Passing null deactivates. Layout and repaint follow every change
        /// so the focus cue is redrawn.
        /// </summary>
        void SetButtonFocus(EditorButton btn) {
            bool shouldUnfocus = FocusedButton == null;
            FocusedButton = btn;
            if (InnerEditorVisible && shouldUnfocus)
                Edit.UnfocusInnerEditor();
            Edit.LayoutChanged();
            Edit.Invalidate();
            Edit.OnButtonFocusChanged();
        }
        /// <summary>
        /// With nothing focused, this starts at the first focusable button. Example with three
        /// buttons: from index 2 the next index is 3, which wraps to 0 when looped; otherwise it
        /// returns false and focus stays. If the focused button is not in the list, IndexOf gives
        /// -1, so the next index is 0.
        /// </summary>
        bool FocusNextButton(bool looped = true) {
            var buttons = ViewInfo.GetFocusableButtons();
            if(buttons.Count == 0)
                return false;
            var nextButtonIndex = 0;
            if(FocusedButton != null) {
                nextButtonIndex = buttons.IndexOf(FocusedButton) + 1;
                if(nextButtonIndex >= buttons.Count) {
                    if(looped)
                        nextButtonIndex = 0;
                    else
                        return false;
                }
            }
            SetButtonFocus(buttons[nextButtonIndex]);
            return true;
        }
        /// <summary>
        /// This needs an existing focus. Example: from index 0 the previous index is -1, which
        /// becomes the last index when looped, or returns false otherwise.
        /// </summary>
        bool FocusPrevButton(bool looped = true) {
            if(FocusedButton == null)
                return false;
            var buttons = ViewInfo.GetFocusableButtons();
            var prevButtonIndex = buttons.IndexOf(FocusedButton) - 1;
            if(prevButtonIndex < 0) {
                if(looped)
                    prevButtonIndex = buttons.Count - 1;
                else
                    return false;
            }
            SetButtonFocus(buttons[prevButtonIndex]);
            return true;
        }
        /// <summary>
        /// Right-to-left swaps the direction. In a grid this returns false at the edge in the
        /// pressed direction; for example, Right in right-to-left mode with the first button
        /// focused lets the grid take the key.
        /// </summary>
        bool ShouldHandleArrowKeyDown(bool isRightArrowKey) {
            if(FocusedButton == null)
                return false;
            if(InGrid) {
                var right = ViewInfo.RightToLeft ? !isRightArrowKey : isRightArrowKey;
                var buttons = ViewInfo.GetFocusableButtons();
                if(right && buttons[buttons.Count - 1] == FocusedButton)
                    return false;
                if(!right && buttons[0] == FocusedButton)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Focus wraps everywhere except in a grid, where a failed move returns false. Outside a
        /// grid the key always counts as handled.
        /// </summary>
        bool HandleArrowKeyDown(bool isRightArrowKey) {
            if(ViewInfo.RightToLeft ? !isRightArrowKey : isRightArrowKey) {
                var ret = FocusNextButton(!InGrid);
                if(InGrid && !ret)  return false;
                return true;
            }
            var ret2 = FocusPrevButton(!InGrid);
            if(InGrid && !ret2) return false;
            return true;
        }

        public bool Activate() {
            if(!Edit.AllowButtonPress)
                return false;
            // An already active navigator reports success without moving focus.
            if(FocusedButton != null)
                return true;
            return FocusNextButton(looped: true);
        }
        /// <summary>
        /// Text focus goes back to the inner editor only if the control still contains focus and a
        /// text editor is shown.
        /// </summary>
        public void Deactivate() {
            if(FocusedButton == null)
                return;
            SetButtonFocus(null);
            if(Edit.ContainsFocus)
                if(InnerEditorVisible)
                    Edit.FocusInnerEditor();
        }

        public bool ShouldHandleKeyDown(Keys keyData) {
            switch(keyData) {
                case Keys.Tab when InGrid || InBars:
                    // Tab enters button navigation only when no button is focused and at least one
                    // button can take focus.
                    return FocusedButton == null && ViewInfo.GetFocusableButtons().Count > 0;
                case Keys.Shift | Keys.Tab when InGrid || InBars:
                    // Shift+Tab leaves the buttons only when there is a visible text editor to
                    // return to.
                    return FocusedButton != null && InnerEditorVisible;
                case Keys.Space:
                case Keys.Enter:
                case Keys.Escape:
                    return FocusedButton != null;
                case Keys.Left:
                case Keys.Right:
                    return ShouldHandleArrowKeyDown(keyData == Keys.Right);
            }
            return false;
        }
        public bool HandleKeyDown(Keys keyData) {
            if(InGrid || InBars) {
                if(keyData == Keys.Tab)
                    return FocusedButton == null && Activate();
                if(keyData == (Keys.Shift | Keys.Tab)) {
                    if(FocusedButton != null) {
                        // This deactivates even when no text editor is shown, but then reports the
                        // key as unhandled so the host moves focus back.
                        Deactivate();
                        if(InnerEditorVisible)
                            return true;
                    }
                    return false;
                }
            }
            if(FocusedButton != null) {
                if(keyData == Keys.Left || keyData == Keys.Right)
                    return HandleArrowKeyDown(keyData == Keys.Right);
                if(keyData == Keys.Enter || keyData == Keys.Space) {
                    Edit.PerformClick(FocusedButton);
                    return true;
                }
                if(keyData == Keys.Escape) {
                    // Escape is consumed only when a text editor exists to return to; otherwise
                    // the button stays focused and the key passes on.
                    if(InnerEditorVisible) {
                        Deactivate();
                        return true;
                    }
                }
            }
            return false;
        }
        public bool ShouldProcessDialogKey(Keys keyData) {
            if(Standalone || InLayout) {
                if(keyData == Keys.Tab)
                    return FocusedButton == null;
                if(keyData == (Keys.Tab | Keys.Shift))
                    return FocusedButton != null && InnerEditorVisible;
            }
            return false;
        }
        public bool ProcessDialogKey(Keys keyData) {
            if(Standalone || InLayout) {
                // Tab from a focused button deactivates it but still returns false, so normal tab
                // order continues.
                if(keyData == Keys.Tab) {
                    if(FocusedButton == null) return Activate();
                    else Deactivate();
                }
                else if(keyData == (Keys.Tab | Keys.Shift) && FocusedButton != null && InnerEditorVisible) {
                    Deactivate();
                    return true;
                }
            }            
            return false;
        }

        public void HandleMouseDown(DXMouseEventArgs e) {
            // Any click while a text editor is visible ends button navigation. Otherwise a click
            // on a pressable, focusable button moves focus to that button.
            if(FocusedButton == null) return;
            if(InnerEditorVisible) {
                Deactivate();
                return;
            }
            var hi = ViewInfo.CalcHitInfo(new Point(e.X, e.Y));
            if(hi.HitTest == EditHitTest.Button && ViewInfo.CanPress(hi)) {
                if(hi.HitObject is EditorButtonObjectInfoArgs buttonInfo && Properties.IsButtonFocusable(buttonInfo.Button))
                    SetButtonFocus(buttonInfo.Button);
            }
        }
    }
}
