/*
 * Hands the shared format cells model a conditional formatting rule's differential format,
 * rejecting null, and exposes that same instance through Format.
 */
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
	public class ConditionalFormattingFormatCellsModel : FormatCellsModelBase {
		readonly MergedDifferentialFormat format;
		public ConditionalFormattingFormatCellsModel(ISpreadsheetControl control, MergedDifferentialFormat format) : base(control) {
			Guard.ArgumentNotNull(format, "format");
			this.format = format;
		}
		public override IMergedFormat Format { get { return this.format; } }
	}
}
