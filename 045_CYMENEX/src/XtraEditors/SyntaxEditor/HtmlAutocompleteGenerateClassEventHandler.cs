/*
 * Generate-class handler signature: the sender plus HtmlAutocompleteGenerateClassEventEventArgs.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    public delegate void HtmlAutocompleteGenerateClassEventHandler(object sender, HtmlAutocompleteGenerateClassEventEventArgs e);
}
