/*
 * Command that sets the selected cells to the number format held at index 18 of the document's
 * number format cache; caption and description are both MenuCmd_None.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	public class FormatNumberPredefined18 : ChangeSelectedCellsNumberFormatCommand {
		public FormatNumberPredefined18(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatNumberPredefined18; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		/// <summary>
		/// Looked up on every read rather than kept, so the string is produced with the document's
		/// data context at that moment.
		/// </summary>
		protected internal override string FormatString { get { return InnerControl.DocumentModel.Cache.NumberFormatCache[18].GetFormatString(Control.InnerControl.DocumentModel.DataContext); } }
	}
}
