/*
 * Vertical scrollbar options, adding nothing to the inherited scrollbar options.
 */
namespace CYMENEX.SyvoRia {
	public class SpreadsheetVerticalScrollbarOptions : SpreadsheetScrollbarOptions {
	}
}
