/*
 * Marks highlighted HTML as none, an open tag, a close tag, a non-closable tag, or a field name.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    public enum HtmlHighlightElementType
    {
        None,
        OpenTag,
        CloseTag,
        NonClosableTag,
        FieldName
    }
}
