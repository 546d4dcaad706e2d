/*
 * Wraps an HTML list element whose tag is chosen by the caller, and records the abstract numbering
 * list and the level index it was built for. Both values are set once in the constructor and
 * exposed read-only; the control itself only stores them.
 */
using CYMENEX.Data;
using CYMENEX.XtraPrinting.HtmlExport.Controls;
using CYMENEX.XtraPrinting.HtmlExport;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Html;

namespace CYMENEX.IxriVik.Export.Html {
	public class NumberingListWebControl : DXHtmlGenericControl {
		readonly AbstractNumberingListIndex abstractListIndex;
		readonly int currentLevelIndex;
		public NumberingListWebControl(DXHtmlTextWriterTag htmlTextWriterTag, AbstractNumberingListIndex abstractListIndex, int currentLevelIndex)
			: base(htmlTextWriterTag) {
			this.abstractListIndex = abstractListIndex;
			this.currentLevelIndex = currentLevelIndex;
		}
		public AbstractNumberingListIndex AbstractListIndex { get { return abstractListIndex; } }
		public int CurrentLevelIndex { get { return currentLevelIndex; } }
	}
}
