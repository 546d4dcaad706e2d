/*
 * Palette editor mode, either Create or Update.
 */
namespace CYMENEX.XtraEditors
{
    public enum PaletteEditorMode
    {
        Create,
        Update
    }
}
