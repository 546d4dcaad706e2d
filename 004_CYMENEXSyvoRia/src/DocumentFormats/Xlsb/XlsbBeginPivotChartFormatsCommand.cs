/*
 * Reads and writes the record that opens a pivot chart-format block, whose only payload is a
 * 32-bit count. Its factory maps record 481 to a chart-format child command and record 484 to the
 * end command that closes the block. The count is only stored; no model objects are built from it
 * here.
 */
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotChartFormatsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(481, typeof(XlsbBeginPivotChartFormatCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(484, typeof(XlsbEndCommand)));
			return factory;
		}
		public int ChartFormatsCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ChartFormatsCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(ChartFormatsCount);
		}
		/// <summary>
		/// The size is the four bytes of the count that WriteCore writes.
		/// </summary>
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
