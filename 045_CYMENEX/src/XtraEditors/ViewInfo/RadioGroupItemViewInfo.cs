/*
 * Holds the check-style paint arguments for one radio group item, plus the column it is laid out
 * in and whether it has focus. The caption is copied from the item's description once, at
 * construction. The column index starts at -1 until a layout sets it.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using XtraEditors = CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class RadioGroupItemViewInfo : CheckObjectInfoArgs {
        private XtraEditors.Controls.RadioGroupItem item;
        private int columnIndex;
        private bool focused;

        public RadioGroupItemViewInfo(XtraEditors.Controls.RadioGroupItem item, AppearanceObject style) : base(style) {
            this.item = item;
            this.columnIndex = -1;
            this.focused = false;
            base.CheckStyle = (XtraEditors.Controls.CheckStyles)(-1);
            // Later changes to the item's description are not reflected here.
            base.Caption = item.Description;
        }

        public XtraEditors.Controls.RadioGroupItem Item { get { return item; } }

        /// <summary>
        /// Read from the item on each access, not stored.
        /// </summary>
        public bool Enabled { get { return item.Enabled; } }

        public int ColumnIndex {
            get { return columnIndex; }
            set { columnIndex = value; }
        }

        public bool Focused {
            get { return focused; }
            set { focused = value; }
        }
    }
}
