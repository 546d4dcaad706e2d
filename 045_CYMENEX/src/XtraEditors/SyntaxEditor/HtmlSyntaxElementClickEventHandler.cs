/*
 * HTML syntax element click handler signature: the sender plus HtmlSyntaxElementClickEventArgs.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    public delegate void HtmlSyntaxElementClickEventHandler(object sender, HtmlSyntaxElementClickEventArgs e);
}
