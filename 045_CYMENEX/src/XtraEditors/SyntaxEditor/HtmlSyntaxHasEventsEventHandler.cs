/*
 * Internal handler signature: the sender plus HtmlSyntaxHasEventsEventArgs.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    delegate void HtmlSyntaxHasEventsEventHandler(object sender, HtmlSyntaxHasEventsEventArgs e);
}
