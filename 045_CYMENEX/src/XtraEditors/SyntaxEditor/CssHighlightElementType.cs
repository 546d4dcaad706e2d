/*
 * Marks a highlighted CSS element as none, an opening, or a closing.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    public enum CssHighlightElementType
    {
        None,
        Open,
        Close
    }
}
