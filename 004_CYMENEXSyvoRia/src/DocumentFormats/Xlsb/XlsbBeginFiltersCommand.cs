/*
 * Opens a block of value filters for the current autofilter column and records whether blank cells
 * match. Each nested 167 record adds one filter string, and 166 ends the block.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginFiltersCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(167, typeof(XlsbFilterCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(166, typeof(XlsbEndCommand)));
			return factory;
		}
		public bool IsBlank {
			get;
			set;
		}

		protected override int GetSize() {
			return 8;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Any nonzero first field turns on filtering by blank. The second 4-byte field is
			// skipped, so 8 bytes are read to match GetSize.
			contentBuilder.FilterColumn.FilterCriteria.FilterByBlank = reader.ReadInt32() != 0;
			reader.Seek(4, System.IO.SeekOrigin.Current);
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write(IsBlank ? 1 : 0);
			// The second field is written as zero so the record stays 8 bytes.
			writer.Write(0);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
