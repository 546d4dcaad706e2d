/*
 * Selects which of two dialog kinds is used: open or save.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public enum DialogType
    {
        OpenDialog,
        SaveDialog
    }
}
