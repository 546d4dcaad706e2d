/*
 * Internal kinds of CSS autocomplete keyword: unknown, property, or value.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    enum CssAutocompleteKeywordType
    {
        Unknown,
        Property,
        Value
    }
}
