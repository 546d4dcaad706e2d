/*
 * Scroll bar modes; AutoCollapse stays valid but is hidden from designers and code completion.
 */
using System.ComponentModel;
namespace CYMENEX.XtraEditors.TextEditController.Win32
{
    public enum ScrollBarMode
    {
        Touch,
        Default,
        Hidden,
        Auto,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        AutoCollapse
    }
}
