/*
 * Clears every kind of formatting from Range. The base class clears the cell formats first, then
 * conditional formats, the AutoFilter and ignored-error markers in the same range are removed.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using System;
namespace CYMENEX.SyvoRia.Model {
	public class ClearFormatsCommand : ClearRangeFormatCommand {
		public ClearFormatsCommand(CellRangeBase range, IErrorHandler errorHandler) : base(range, errorHandler) {
		}
		protected internal override void ExecuteCore() {
			base.ExecuteCore();
			// The null second argument passes no extra filter to the core clear, so it applies to
			// the whole of Range.
			Worksheet.ClearConditionalFormattingsFromRangeCore(Range, null);
			Worksheet.ClearAutoFilter(Range);
			Worksheet.IgnoredErrors.Clear(Range);
		}
	}
}
