/*
 * Lets the user Ctrl+hover and Ctrl+click the value of an HTML class attribute in a SyntaxEdit.
 * Whether clicks are wanted is asked through HasEvents each time Ctrl goes down, and the answer is
 * cached in AllowClassValueClick. The mouse and key handlers then hit-test the text block under
 * the mouse and store it as HotBlock. Changing HotBlock moves the underline painter from the old
 * block to the new one. A Ctrl+left single click takes the whitespace-separated token under the
 * mouse, strips its quotes and raises ClassValueClick with it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;

namespace CYMENEX.XtraEditors.SyntaxEditor {
    public class HtmlSyntaxElementClickEventArgs : EventArgs {
        public HtmlSyntaxElementClickEventArgs(string text) {
            Text = text;
        }
        public string Text { get; }
    }

    public class HtmlSyntaxHandler : SyntaxHandler {
        /// <summary>
        /// Raised with the single class name under the mouse, never with the whole attribute value.
        /// </summary>
        public event HtmlSyntaxElementClickEventHandler ClassValueClick;
        /// <summary>
        /// Subscribers set HasClassValueClick; this is the only way AllowClassValueClick becomes
        /// true.
        /// </summary>
        internal event HtmlSyntaxHasEventsEventHandler HasEvents;

        /// <summary>
        /// Starts as the shared emptyBlock sentinel rather than null, so comparisons and painter
        /// resets need no null checks.
        /// </summary>
        private TextEdit.Block hotBlock = emptyBlock;
        /// <summary>
        /// Hit index paired with HotBlock; it is -1 whenever no block is hot.
        /// </summary>
        int HotBlockIndex { get; set; } = -1;
        public HtmlSyntaxHandler(SyntaxEdit owner) : base(owner) { }
        void CheckHasClassValueClickEvent() {
            HtmlSyntaxHasEventsEventArgs args = new HtmlSyntaxHasEventsEventArgs();
            HasEvents?.Invoke(this, args);
            AllowClassValueClick = args.HasClassValueClick;
        }
        bool AllowClassValueClick { get; set; }
        public override void OnMouseMove(MouseEventArgs e) {
            // Needs exactly Ctrl, so Ctrl+Shift and other combinations clear the hot block
            // instead.
            if(Control.ModifierKeys == Keys.Control && AllowClassValueClick) {
                UpdateHotBlock(e.Location);
                UpdateCursor();
            }
            else HotBlock = null;
        }
        public override void OnMouseDown(MouseEventArgs e) {
            if(!AllowClassValueClick)
                return;
            string value;
            if(Control.ModifierKeys == Keys.Control && e.Clicks == 1 && e.Button == MouseButtons.Left && HotBlockIsClassValue(out value)) {
                OnClassValueClick(value);
            }
        }
        public override void OnKeyDown(KeyEventArgs e) {
            if(e.KeyCode == Keys.ControlKey) {
                CheckHasClassValueClickEvent();
                if(AllowClassValueClick) {
                    Point pt = OwnerEdit.PointToClient(Control.MousePosition);
                    // Clears first so the setter cannot return early on an unchanged block; the
                    // underline is then reapplied to the block still under the mouse.
                    HotBlock = null;
                    UpdateHotBlock(pt);
                    UpdateCursor();
                }
            }
        }
        public override void OnKeyUp(KeyEventArgs e) {
            if(e.KeyCode == Keys.ControlKey) {
                HotBlock = null;
                Cursor.Current = OwnerEdit.EditController.DefaultCursor;
            }
        }
        TextEdit.Block HotBlock {
            get { return hotBlock; }
            set {
                // Null is normalized to emptyBlock and also resets the index; a non-null value
                // leaves the index to the caller (UpdateHotBlock).
                if(value == null) {
                    value = emptyBlock;
                    HotBlockIndex = -1;
                }
                TextEdit.Block prev = hotBlock;
                // The previous block is captured before this check, but OnHotBlockChanged only
                // runs on a real change.
                if(hotBlock == value) return;
                hotBlock = value;
                OnHotBlockChanged(prev);
            }
        }
        void OnHotBlockChanged(TextEdit.Block prevBlock) {
            // Removes the underline from the block that stopped being hot and repaints.
            if(prevBlock != emptyBlock) {
                prevBlock.Painter = null;
                OwnerEdit.Invalidate();
            }
            if(HotBlock != emptyBlock) {
                HtmlMarkupHighlighter highlighter = OwnerEdit.Highlighter as HtmlMarkupHighlighter;
                // Only class attribute values get underlined, and only when the highlighter is an
                // HtmlMarkupHighlighter, because it supplies the painter.
                if(highlighter != null && IsClassValue(HotBlock.Tag)) {
                    HotBlock.Painter = highlighter.UnderlinePainter;
                    OwnerEdit.Invalidate();
                }
            }
        }
        void UpdateHotBlock(Point pt) {
            int index;
            HotBlock = CalcBlockHit(pt, out index);
            HotBlockIndex = index;
        }
        TextEdit.Block CalcBlockHit(Point pt, out int index) {
            int charIndex;
            bool underMouse;
            TextEdit.Block result = EditController.CalcBlockHitTest(pt, out charIndex, out index, out underMouse);
            // A miss is reported as index -1, matching the state the HotBlock setter gives to
            // null.
            if(result == null)
                index = -1;
            return result;
        }
        void UpdateCursor() {
            string value;
            if(HotBlockIsClassValue(out value)) {
                // The cursor is only switched to the hand here; restoring it is left to OnKeyUp.
                Cursor.Current = DXCursors.GetCursor(Cursors.Hand);
            }
        }
        bool HotBlockIsClassValue(out string value) {
            value = string.Empty;
            if(HotBlock != emptyBlock && IsClassValue(HotBlock.Tag)) {
                value = SeparateValue(HotBlock.Text, HotBlock.StartIndex, HotBlockIndex);
                // An empty token, such as when the mouse is on a space between class names, does
                // not count as a class value.
                if(!string.IsNullOrEmpty(value))
                    return true;
            }
            return false;
        }
        bool IsClassValue(object tag) {
            HtmlAttributeValue attributeValue = tag as HtmlAttributeValue;
            // The attribute name is compared case-insensitively, so CLASS and Class also match.
            return attributeValue != null && attributeValue.Attribute.ToLowerInvariant() == "class";
        }
        void OnClassValueClick(string value) {
            ClassValueClick?.Invoke(this, new HtmlSyntaxElementClickEventArgs(value));
        }
        string TrimQuotes(string input) {
            return input.Trim('"', '\'');
        }
        /// <summary>
        /// Scans outward from the hit position to the nearest whitespace on each side. Example:
        /// text "btn primary" in quotes (length 13), start 10, caretIndex 16 gives position 6. The
        /// backward scan stops at the space at 4, so firstIndex is 5. The forward scan finds no
        /// whitespace and ends with lastIndex 12, which leaves out the closing quote. Substring(5,
        /// 7) gives primary.
        /// </summary>
        string SeparateValue(string text, int start, int caretIndex) {
            int firstIndex = 0;
            int lastIndex = text.Length;
            int hotBlockIndex = caretIndex - start;
            for(int i = hotBlockIndex; i < text.Length; i++) {
                lastIndex = i;
                if(Char.IsWhiteSpace(text[i]))
                    break;
            }
            for(int i = hotBlockIndex; i >= 0; i--) {
                firstIndex = i;
                if(Char.IsWhiteSpace(text[i])) {
                    firstIndex++;
                    break;
                }
            }
            // Happens when the hit character is itself whitespace: lastIndex stays at it and
            // firstIndex moves one past it.
            if(firstIndex > lastIndex)
                return string.Empty;

            var separated = text.Substring(firstIndex, lastIndex - firstIndex);
            return TrimQuotes(separated);
        }
        /// <summary>
        /// Static sentinel shared by all handlers; it stands for "no hot block".
        /// </summary>
        static TextEdit.Block emptyBlock = new TextEdit.Block(0, 0);
    }
}
