/*
 * Holds a single Int32 count of pivot conditional formats and reads and writes it unchanged. Its
 * factory passes each nested record 558 to the conditional format command and treats 561 as the
 * block end.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotCondFormatsCommand: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(558, typeof(XlsbBeginPivotCondFormatCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(561, typeof(XlsbEndCommand)));
			return factory;
		}
		public int CondFormatsCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			CondFormatsCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((int)CondFormatsCount);
		}
		/// <summary>
		/// Four bytes for the one Int32 count.
		/// </summary>
		protected override int GetSize() => 4;
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
