/*
 * Consumes Size bytes on read and discards them. Execute does nothing, and writing emits an empty
 * body of size zero, so none of the record's content is kept.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandExcel9File : XlsCommandBase {
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			if (this.Size > 0)
				reader.ReadBytes((int)this.Size);
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
		}
		protected override void WriteCore(BinaryWriter writer) {
		}
		protected override short GetSize() {
			return 0;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
