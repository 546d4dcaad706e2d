/*
 * Handler for custom text highlighting in a text edit.
 */
namespace CYMENEX.XtraEditors {
	public delegate void TextEditCustomHighlightTextEventHandler(object sender, TextEditCustomHighlightTextEventArgs e);
}
