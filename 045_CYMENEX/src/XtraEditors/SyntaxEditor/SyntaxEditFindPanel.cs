/*
 * Holds the search UI as a small bordered panel inside the top-right corner of a SyntaxEdit, just
 * left of its vertical scroll bar. Initialize must run once before ShowPanel: it creates the find
 * control, applies the owner's DPI scale to the fixed 280 by 32 size, then positions the panel.
 * While the panel has focus, F3, Shift+F3 and Escape go back to the owner's find-next,
 * find-previous and close commands.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;
using System.Drawing;

namespace CYMENEX.XtraEditors.SyntaxEditor {
    class SyntaxEditFindPanel : XtraUserControl {
        SyntaxEdit owner;
        SyntaxEditFindControl findControl;
        Size unscaledSize = new Size(280, 32);

        public SyntaxEditFindPanel(SyntaxEdit owner) {
            this.owner = owner;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        }

        public Size UnscaledSize {
            get { return unscaledSize; }
        }
        public void Initialize() {
            SuspendLayout();

            InitializeFindControl();
            Size = unscaledSize;
            Margin = System.Windows.Forms.Padding.Empty;

            // Scaling comes before SnapToOwner so the clamp and position use the scaled width.
            Scale(owner.ScaleDPI.ScaleFactor);
            SnapToOwner();

            ResumeLayout(true);
        }
        void InitializeFindControl() {
            findControl = new SyntaxEditFindControl(owner);
            findControl.Dock = DockStyle.Fill;
            findControl.Parent = this;
        }
        public void ShowPanel() {
            // Becomes a child control of the editor; focus goes straight to the search box.
            Parent = owner;
            findControl.Focus();
        }
        public void SnapToOwner() {
            int horzSpace = ScaleDPI.ScaleVertical(5);
            int sbarWidth = owner.EditController.ViewInfo.ScrollInfo.VScrollWidth;

            // Clamps the width to what fits beside the scroll bar. Example: owner 600, scroll bar
            // 17, margin 5 allows 573, so 280 stays. x is then 600 - 17 - 280 - 5 = 298, and y is
            // 5.
            Width = Math.Min(Width, owner.Width - 2 * horzSpace - sbarWidth);
            int x = owner.Width - sbarWidth - Width - horzSpace;
            int y = horzSpace;
            Location = new Point(x, y);
        }
        public void SetSearch(string text) {
            findControl.SetSearch(text);
        }
        protected override bool ProcessKeyPreview(ref Message m) {
            // 256 is the Win32 WM_KEYDOWN message; the low 16 bits of WParam carry the virtual
            // key, combined here with the current modifiers.
            if(m.Msg == 256) {
                KeyEventArgs e = new KeyEventArgs((Keys)(CYMENEX.Utils.Drawing.Helpers.NativeMethods.GetInt(m.WParam) & 65535) | ModifierKeys);
                switch(e.KeyCode) {
                    case Keys.F3:
                        if(e.Shift) owner.FindPrevious();
                        else owner.FindNext();
                        break;
                    case Keys.Escape:
                        owner.CloseFindPanel();
                        break;
                }
            }
            // Handled keys still go to the base, so the message is not swallowed.
            return base.ProcessKeyPreview(ref m);
        }
    }
}
