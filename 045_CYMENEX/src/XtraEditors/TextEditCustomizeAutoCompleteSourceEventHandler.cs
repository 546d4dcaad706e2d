/*
 * Handler for customizing a text edit's auto-complete source.
 */
namespace CYMENEX.XtraEditors {
	public delegate void TextEditCustomizeAutoCompleteSourceEventHandler(object sender, TextEditCustomizeAutoCompleteSourceEventArgs e);
}
