/*
 * Scroll bar API helper that never treats any control as a text box mask box.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.ScrollHelpers;

namespace CYMENEX.Utils.Design {
    public class ScrollBarUtilsAPIHelper : ScrollBarAPIHelper {
        protected override bool IsTextBoxMaskBox(Control control) {
            return false;
        }
    }
}
