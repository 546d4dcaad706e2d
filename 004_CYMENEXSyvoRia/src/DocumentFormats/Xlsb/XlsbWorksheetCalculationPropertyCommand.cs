/*
 * Carries one flag byte whose lowest bit requests full recalculation on load. Execute writes it to
 * the document-wide calculation options, not to the current sheet.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbWorksheetCalculationPropertyCommand : XlsbCommandBase {
		#region Properties
		public bool FullCalcOnLoad { get; set; }
		#endregion
		#region IXlsbCommand members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		#endregion
		protected override int GetSize() {
			return sizeof(byte);
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Other bits of the byte are ignored on read, and WriteCore writes only 0 or 1.
			FullCalcOnLoad = (reader.ReadByte() & 0x1) != 0;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.DocumentModel.Properties.CalculationOptions.FullCalculationOnLoad = FullCalcOnLoad;
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(FullCalcOnLoad ? (byte)0x1 : (byte)0x0);
		}
	}
}
