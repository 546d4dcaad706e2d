/*
 * Word breaks fall on spaces, newlines and hyphens, as judged by FontInfo. The combined break test
 * is reachable only through the IWordBreakProvider interface.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Utils.Text;

namespace CYMENEX.SyvoRia.Model
{
	public class SpreadsheetWordBreakProvider : ISpreadsheetWordBreakProvider
	{
		#region IWordBreakProvider Members
		bool IWordBreakProvider.IsWordBreakChar(char ch)
		{
			return FontInfo.IsSpace(ch) || FontInfo.IsNewLine(ch) || ch == '-';
		}
		#endregion
		public bool IsWorkBreakSpace(char ch)
		{
			return FontInfo.IsSpace(ch);
		}
		public bool IsNewLine(char ch)
		{
			return FontInfo.IsNewLine(ch);
		}
	}
}
