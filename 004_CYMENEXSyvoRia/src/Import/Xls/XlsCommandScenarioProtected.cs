/*
 * Sets ScenariosLocked on the current worksheet's protection between BeginUpdate and EndUpdate. A
 * true value also sets SheetLocked, while false leaves it unchanged.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandScenarioProtected : XlsCommandBoolPropertyBase {
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			WorksheetProtectionOptions protection = contentBuilder.CurrentWorksheet.Properties.Protection;
			protection.BeginUpdate();
			try {
				protection.ScenariosLocked = Value;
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
