/*
 * Represents an HTML li element for list output, carrying a BackColor value that other export code
 * can set and read.
 */
using System.Drawing;
using CYMENEX.Data;
using CYMENEX.XtraPrinting.HtmlExport.Controls;
using CYMENEX.XtraPrinting.HtmlExport;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Html;

namespace CYMENEX.IxriVik.Export.Html {
	public class ListItemWebControl : DXHtmlGenericControl {
		public ListItemWebControl()
			: base(DXHtmlTextWriterTag.Li) {
		}
		public Color BackColor { get; set; }
	}
}
