/*
 * Declares the handler delegate for custom drawing of tab header buttons.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraTab {
    public delegate void HeaderButtonCustomDrawEventHandler(object sender, HeaderButtonCustomDrawEventArgs e);
}
