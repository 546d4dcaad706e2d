/*
 * Command that sets the selected cells to the number format at index 8 of the document's number
 * format cache; caption and description are both MenuCmd_None.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	public class FormatNumberPredefined8 : ChangeSelectedCellsNumberFormatCommand {
		public FormatNumberPredefined8(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatNumberPredefined8; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		/// <summary>
		/// Read anew on each access, so the string reflects the document's data context at the time
		/// of the call.
		/// </summary>
		protected internal override string FormatString { get { return InnerControl.DocumentModel.Cache.NumberFormatCache[8].GetFormatString(Control.InnerControl.DocumentModel.DataContext); } }
	}
}
