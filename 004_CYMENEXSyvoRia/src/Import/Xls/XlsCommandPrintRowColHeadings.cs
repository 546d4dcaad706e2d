/*
 * Copies the inherited Boolean Value into the current worksheet's PrintHeadings print setting.
 * GetInstance reuses this same object.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandPrintRowColHeadings : XlsCommandBoolPropertyBase {
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			contentBuilder.CurrentWorksheet.PrintSetup.PrintHeadings = Value;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
