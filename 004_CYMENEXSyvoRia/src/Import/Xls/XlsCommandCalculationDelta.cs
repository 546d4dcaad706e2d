/*
 * Reads the record body as one 8-byte double and stores it as the workbook's iterative calculation
 * delta when sheet content is applied. Writing emits the same double back, and GetInstance hands
 * out this same object each time.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandCalculationDelta : XlsCommandBase {
		double value;
		public double Value { get { return value; } set { this.value = value; } }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			value = reader.ReadDouble();
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			contentBuilder.DocumentModel.Properties.CalculationOptions.IterativeCalculationDelta = value;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(value);
		}
		protected override short GetSize() {
			// Matches WriteCore, since BinaryWriter writes a double as 8 bytes.
			return 8;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
