/*
 * Shows a combo box's drop-down as a six-column grid of square cells, sized from the owner
 * editor's width.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia.Forms.Design {
    public class PatternStyleComboBoxEditListBoxForm : PopupImageComboBoxEditListBoxForm {
        readonly int columnCount = 6;

        public PatternStyleComboBoxEditListBoxForm(ComboBoxEdit ownerEdit)
            : base(ownerEdit) {
        }
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            // The requested width is ignored; for example, column width 33 and border 2 give
            // 33*6+2 = 200.
            int toolbarDropDownWidth = ListBox.ColumnWidth * columnCount + GetBorderWidth();
            base.SetBoundsCore(x, y, toolbarDropDownWidth, height, specified);
        }
        private int GetBorderWidth() {
            return ViewInfo.CalcBorderSize().Width;
        }
        protected override PopupListBox CreateListBox() {
            PatternStyleComboBoxEditListBox listBox = new PatternStyleComboBoxEditListBox(this) { MultiColumn = true };
            // Integer division truncates: owner width 201 with border 2 gives 199/6 = 33.
            int width = (OwnerEdit.Width - GetBorderWidth()) / columnCount;
            listBox.ColumnWidth = width;
            // Matching item height to column width makes each cell square.
            OwnerEdit.Properties.DropDownItemHeight = width;
            return listBox;
        }
    }
}
