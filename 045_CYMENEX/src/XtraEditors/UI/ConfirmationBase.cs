/*
 * Base user control for confirmation dialogs. It keeps the message text so that Ctrl+C or
 * Ctrl+Insert copies it to the clipboard, and it offers GuessOwner to choose a parent window for a
 * dialog. It also nests a memo that sets its height from its text within set bounds, and a form
 * base whose show mode is AfterInitialization. The memo recomputes its height at most once per
 * text change, and only after its handle exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Data.Utils;
using CYMENEX.XtraSplashForm;

namespace CYMENEX.XtraEditors.UI {
    [ToolboxItem(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ConfirmationBase : XtraUserControl {
        readonly string message;

        /// <summary>
        /// Returns null when no form is active or the active form needs invoking from another
        /// thread. A splash form yields its owner. Otherwise it climbs owners while the current
        /// form is hidden from the taskbar, is not topmost, and its owner's location is not
        /// ControlHelper.InvalidPoint.
        /// </summary>
        internal protected static IWin32Window GuessOwner() {
            Form result = Form.ActiveForm;

            if (result == null || result.InvokeRequired)
                return null;

            if (result is SplashFormBase && result.Owner != null)
                return result.Owner;

            while (result != null && result.Owner != null && !result.ShowInTaskbar && !result.TopMost && result.Owner.Location != ControlHelper.InvalidPoint)
                result = result.Owner;

            return result;
        }

        protected ConfirmationBase(string message) {
            this.message = message;
        }

        protected override bool ProcessDialogKey(Keys keyData) {
            // Copying does not consume the key, so base dialog-key handling still runs afterwards.
            if (keyData == (Keys.C | Keys.Control) || keyData == (Keys.Insert | Keys.Control))
                if (!string.IsNullOrEmpty(message))
                    SafeClipboardWin.Instance.SetText(message);

            return base.ProcessDialogKey(keyData);
        }
        [ToolboxItem(false)]
        protected class AutoSizeMemo : MemoEdit {
            int maxHeight;
            int minHeight;
            /// <summary>
            /// Set after a sizing pass and cleared when the edit value changes, so layout changes
            /// resize only once per new text.
            /// </summary>
            bool heightAdjusted;

            public AutoSizeMemo() : base() {
                this.AutoSize = true;
                maxHeight = 100;
                minHeight = 1;
            }

            [DefaultValue(100)]
            public int MaxHeight {
                get { return maxHeight; }
                set { maxHeight = value; }
            }
            [DefaultValue(-1)]
            public int MinHeight {
                get { return minHeight; }
                set { minHeight = value; }
            }
            protected override void OnEditValueChanged() {
                heightAdjusted = false;
                base.OnEditValueChanged();
            }
            protected internal override void LayoutChanged() {
                base.LayoutChanged();

                if (IsHandleCreated)
                    AdjustHeight();
            }
            protected override void OnHandleCreated(EventArgs e) {
                base.OnHandleCreated(e);

                if (!heightAdjusted)
                    AdjustHeight();
            }
            void AdjustHeight() {
                if (!heightAdjusted) {
                    // The view info cache that CalcHeight measures with needs graphics; the
                    // finally block releases them even if measuring throws.
                    ViewInfo.GInfo.AddGraphics(null, ScaleDPI);
                    try {
                        int max = ScaleDPI.ScaleHorizontal(maxHeight);
                        int min = UseMinHeight() ? ScaleDPI.ScaleHorizontal(minHeight) : 0;
                        // Clamps the measured height. With MaxHeight 104 at unit scale, a measured
                        // 200 gives 104; a measured 20 with MinHeight 52 and default borders gives
                        // 52.
                        Height = Math.Max(min, Math.Min(max, CalcHeight()));
                        heightAdjusted = true;
                    }
                    finally {
                        ViewInfo.GInfo.ReleaseGraphics();
                    }
                }
            }
            bool UseMinHeight() {
                return minHeight > 0 && BorderStyle == BorderStyles.Default;
            }
            int CalcHeight() {
                return ((IAutoHeightControl)this).CalcHeight(ViewInfo.GInfo.Cache);
            }
            protected override void OnParentBackColorChanged(EventArgs e) {
                base.OnParentBackColorChanged(e);

                // Keeps the memo background matched to its parent's color.
                if (Parent != null)
                    BackColor = Parent.BackColor;
            }
        }
        [ToolboxItem(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected class ConfirmationFormBase : XtraForm {
            protected override FormShowMode ShowMode => FormShowMode.AfterInitialization;
        }
    }
}
