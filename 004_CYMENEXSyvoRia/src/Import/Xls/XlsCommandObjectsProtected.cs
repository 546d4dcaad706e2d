/*
 * Applies the inherited Boolean Value to object protection on the current worksheet, or on the
 * current chart sheet when one exists. A true value also sets SheetLocked, while false leaves
 * SheetLocked as it was. The changes sit between BeginUpdate and EndUpdate, and the finally block
 * makes sure EndUpdate runs even if a setter throws.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandObjectsProtected : XlsCommandBoolPropertyBase {
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			WorksheetProtectionOptions protection = contentBuilder.CurrentWorksheet.Properties.Protection;
			ApplyProtection(protection);
		}
		protected override void ApplyChartSheetContent(XlsContentBuilder contentBuilder) {
			if (contentBuilder.CurrentChartsheet != null)
				ApplyProtection(contentBuilder.CurrentChartsheet.Properties.Protection);
		}
		void ApplyProtection(SheetProtectionOptionsBase protection) {
			protection.BeginUpdate();
			try {
				protection.ObjectsLocked = Value;
				if (Value)
					protection.SheetLocked = true;
			}
			finally {
				protection.EndUpdate();
			}
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
