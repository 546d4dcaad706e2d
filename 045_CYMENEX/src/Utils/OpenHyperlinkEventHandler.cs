/*
 * Delegate signature for hyperlink-opening events carrying OpenHyperlinkEventArgs.
 */
namespace CYMENEX.Utils {
	public delegate void OpenHyperlinkEventHandler(object sender, OpenHyperlinkEventArgs e);
}
