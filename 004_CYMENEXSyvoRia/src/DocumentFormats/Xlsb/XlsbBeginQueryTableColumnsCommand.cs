/*
 * Holds the Int32 count of query table columns, and the record body is always 4 bytes. Its factory
 * passes each record 457 to the column command and treats 456 as the end.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginQueryTableColumnsCommand: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(457, typeof(XlsbQueryTableColumnCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(456, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public int ColumnsCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ColumnsCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(ColumnsCount);
		}
		protected override int GetSize() => 4;
	}
}
