/*
 * Extends the message box so that an over-tall message appears in a read-only, scrollable memo
 * editor instead of being drawn as text. CreateContent first lays out the base content. When the
 * message is taller than the icon and also taller than the DPI-scaled limit, it adds the editor,
 * clears shouldDrawText so DrawText skips the text, and caps MessageRectangle at the limit.
 * CheckContentRTL then mirrors the editor's bounds for right-to-left layouts.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Internal;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Native {
    public class XtraMessageBoxWithMemoEditForm : XtraMessageBoxForm {
        public XtraMessageBoxWithMemoEditForm() { }
        /// <summary>
        /// Limit in unscaled pixels; a value that scales to 0 turns the memo editor off.
        /// </summary>
        public int MaximumTextHeight { get; set; } = 200;
        MemoEdit TextEdit { get; set; }
        protected override void CreateContent() {
            base.CreateContent();
            // Example: 200 at a vertical scale factor of 1.5 gives 300; Ceiling rounds fractional
            // results up.
            int maxTextHeight = (int)Math.Ceiling(MaximumTextHeight * ScaleDPI.ScaleFactorVert);
            if (MessageRectangle.Height > IconRectangle.Height) {
                if (MessageRectangle.Height > maxTextHeight && maxTextHeight != 0) {
                    shouldDrawText = false;
                    MemoEdit textEdit = new MemoEdit();
                    textEdit.Text = Message.Text;
                    textEdit.ReadOnly = true;
                    textEdit.Location = MessageRectangle.Location;
                    TextEdit = textEdit;
                    Rectangle bounds = MessageRectangle;
                    bounds.Height = maxTextHeight;
                    CYMENEX.XtraEditors.VScrollBar scrollBar = TextEdit.Controls.OfType<CYMENEX.XtraEditors.VScrollBar>().FirstOrDefault();
                    TextBox textBox = TextEdit.Controls.OfType<TextBox>().First();
                    // Both handles are created before any widths are read.
                    ForceCalculation(textBox);
                    if (null != scrollBar) {
                        // Adds the scrollbar width plus the editor's margin around its inner text
                        // box, so the text area keeps the measured message width.
                        bounds.Width += scrollBar.Width + TextEdit.Width - textBox.Width;
                    }
                    TextEdit.ClientSize = bounds.Size;
                    Controls.Add(TextEdit);
                    // The capped rectangle replaces the measured one.
                    MessageRectangle = bounds;
                }
            }
        }
        void ForceCalculation(TextBox textBox) {
            _ = TextEdit.Handle;
            _ = textBox.Handle;
        }

        bool shouldDrawText = true;
        protected override void DrawText(GraphicsCache cache) {
            if (shouldDrawText)
                base.DrawText(cache);
        }

        protected override void CheckContentRTL() {
            base.CheckContentRTL();
            if(!IsRightToLeft || TextEdit == null)
                return;
            // The editor was placed in left-to-right coordinates, so its bounds are mirrored
            // within the client area.
            TextEdit.Bounds = ConvertBoundsToRTL(TextEdit.Bounds, base.ClientRectangle);
        }
        public DialogResult ShowMessageBoxDialog(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
            // The first button is always the default, and the boolean and beep options are left at
            // their defaults.
            var messageBoxArgs = new XtraMessageBoxArgs(lookAndFeel, owner, text, caption, XtraMessageHelper.MessageBoxButtonsToDialogResults(buttons),
                XtraMessageHelper.MessageBoxIconToIcon(icon), XtraMessageHelper.MessageBoxDefaultButtonToInt(MessageBoxDefaultButton.Button1), DefaultBoolean.Default, MessageBeepSound.Default);
            return base.ShowMessageBoxDialog(messageBoxArgs);
        }
    }
}
