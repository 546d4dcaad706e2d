/*
 * Returns a string through GetText for file name update text.
 */
namespace CYMENEX.XtraEditors
{
    internal interface IFileNameUpdateTextGetter
    {
        string GetText();
    }
}
