/*
 * Reads and writes the record that opens the pivot page-fields block, holding one 32-bit count.
 * The factory maps record 289 to the single page-field command and record 292 to the end command.
 */
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotPageFieldsCommand : XlsbBeginCommand {
		public int Count { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		/// <summary>
		/// The size covers only the 4-byte count.
		/// </summary>
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(289, typeof(XlsbBeginPivotPageFieldCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(292, typeof(XlsbEndCommand)));
			return factory;
		}
	}
}
