/*
 * Popup form kind; exactly two kinds exist, History and AutoComplete.
 */
namespace CYMENEX.XtraEditors.Base.Controls.Old
{
    internal enum PopupFormType
    {
        History,
        AutoComplete
    }
}
