/*
 * Declares a text brick contract with a single font information setter.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Printing {
	public interface ISpreadsheetTextBrick {
		void SetFontInfo(FontInfo fontInfo);
	}
}
