/*
 * Helpers for editing node values through a CheckedComboBoxEdit. Editors of any other type are
 * left untouched.
 */
using System.Collections.Generic;
using System.Text;

namespace CYMENEX.XtraEditors.Filtering {
    internal static class ItemCollectionHelper {
        internal static void InitEditor(BaseEdit editor) {
            CheckedComboBoxEdit combo = editor as CheckedComboBoxEdit;
            if(combo == null)
                return;
            // Typing is disabled, so values can only be chosen from the list. The popup is opened
            // at once with ten visible rows.
            combo.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            combo.Properties.DropDownRows = 10;

            combo.ShowPopup();
        }
        internal static void SetNodeEditValue(BaseEdit editor, object editValue) {
            CheckedComboBoxEdit combo = editor as CheckedComboBoxEdit;
            if(combo == null)
                return;
            // Only a non-empty List<object> is applied. Any other value, or an empty list, leaves
            // the editor unchanged.
            List<object> items = editValue as List<object>;
            if(items == null)
                return;
            if(items.Count < 1)
                return;
            // A FilterCheckedComboBoxEdit receives the raw list. Other combos get a joined string
            // instead.
            if(combo is FilterCheckedComboBoxEdit) {
                ((FilterCheckedComboBoxEdit)combo).SetValues(items);
                return;
            }
            // Joins the items using the separator followed by a space. For example, items A, B, C
            // with separator ',' become "A, B, C".
            StringBuilder stb = new StringBuilder();
            stb.Append(string.Format("{0}", items[0]));
            for(int i = 1; i < items.Count; i++)
                stb.Append(combo.Properties.SeparatorChar.ToString() + string.Format(" {0}", items[i]));
            combo.SetEditValue(stb.ToString());
        }
    }
}
