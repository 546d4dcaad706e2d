/*
 * Opens the block of merged-cell records. Each nested 176 record adds one merged range, and 178
 * ends the block.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginMergedCellsCommand : XlsbBeginCommand {
		public int Count {
			get;
			set;
		}

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(176, typeof(XlsbMergedCellCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(178, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The 4-byte count is skipped. The number of ranges comes from the nested records, and
			// Count is not set by reading.
			reader.Seek(4, System.IO.SeekOrigin.Current); 
		}
		protected override void WriteCore(BinaryWriter writer) {
			// On write, Count fills that 4-byte field, which matches GetSize.
			writer.Write(Count);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
