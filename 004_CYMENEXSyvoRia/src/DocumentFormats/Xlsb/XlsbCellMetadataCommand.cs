/*
 * Reads one 32-bit cell metadata index and, on execute, stores it on the shared content builder as
 * CellMetadataIndex; writing emits the same four bytes, which is why GetSize returns 4.
 */
using System;
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbCellMetadataCommand : XlsbCommandBase {
		public int Index { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Index = reader.ReadInt32();
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CellMetadataIndex = this.Index;
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(this.Index);
		}
		protected override int GetSize() {
			return 4;
		}
	}
}
