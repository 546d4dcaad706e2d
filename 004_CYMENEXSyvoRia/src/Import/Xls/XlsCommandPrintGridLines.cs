/*
 * Reads a 16-bit field, keeps only its lowest bit as the flag, and sets the current worksheet's
 * PrintGridLines from it.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandPrintGridLines : XlsCommandBoolPropertyBase {
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			// For example, 0x0003 gives true and 0x0002 gives false.
			Value = (reader.ReadInt16() & 0x01) != 0;
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			contentBuilder.CurrentWorksheet.PrintSetup.PrintGridLines = Value;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
