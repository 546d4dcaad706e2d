/*
 * Handler that lets a text edit's line height be customized.
 */
namespace CYMENEX.XtraEditors {
	public delegate void TextEditCustomTextLineHeightEventHandler(object sender, TextEditCustomTextLineHeightEventArgs e);
}
