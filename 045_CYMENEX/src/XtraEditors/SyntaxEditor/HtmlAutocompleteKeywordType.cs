/*
 * Internal kinds of HTML autocomplete entry, from tags and attributes through style and field
 * names to repository items and images.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    enum HtmlAutocompleteKeywordType
    {
        Tag,
        Attribute,
        StyleName,
        FieldName,
        RepositoryItem,
        GenerateClass,
        HtmlImage,
        EditHtmlImages
    }
}
