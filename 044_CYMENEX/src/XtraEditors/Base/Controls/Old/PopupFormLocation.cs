/*
 * Vertical placement for a popup form; only Top and Bottom exist.
 */
namespace CYMENEX.XtraEditors.Base.Controls.Old
{
    internal enum PopupFormLocation
    {
        Top,
        Bottom
    }
}
