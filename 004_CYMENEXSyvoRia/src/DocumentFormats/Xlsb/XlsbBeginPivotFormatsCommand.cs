/*
 * Reads and writes the record that opens the pivot formats block, which holds a single 32-bit
 * count. The factory sends record 303 to the per-format command and record 306 to the end command.
 * The count is stored but not checked against the number of formats that follow.
 */
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotFormatsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(303, typeof(XlsbBeginPivotFormatCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(306, typeof(XlsbEndCommand)));
			return factory;
		}
		public int FormatsCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			FormatsCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(FormatsCount);
		}
		/// <summary>
		/// The four bytes are the count alone.
		/// </summary>
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
