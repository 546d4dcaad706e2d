/*
 * Declares the handler delegate for custom drawing of tab headers.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraTab {
    public delegate void TabHeaderCustomDrawEventHandler(object sender, TabHeaderCustomDrawEventArgs e);
}
