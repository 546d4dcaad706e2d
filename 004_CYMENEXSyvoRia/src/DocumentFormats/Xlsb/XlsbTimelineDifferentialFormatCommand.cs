/*
 * Reads and writes one timeline differential format: a 4-byte prefix, skipped on read and written
 * as zero, followed by the base differential formatting payload. Execute applies the parsed
 * properties to the format info and sets its borders. It then appends the resulting differential
 * format to the document cache's timeline list, in record order.
 */
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbTimelineDifferentialFormatCommand
	public class XlsbTimelineDifferentialFormatCommand : XlsbDifferentialFormattingCommand {
		public override IXlsbCommand GetInstance() {
			// Returns a fresh command for each record, so the parsed state of one format is not
			// carried into the next.
			return new XlsbTimelineDifferentialFormatCommand();
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			base.ReadCore(reader, contentBuilder);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			Properties.ApplyContent(new XlsDifferentialFormatInfoAdapter(Info));
			Info.BorderOutline = NewBorders;
			contentBuilder.Importer.DocumentModel.Cache.TimelineDifferentialFormats.Add(Info.GetDifferentialFormat(contentBuilder.StyleSheet));
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			base.WriteCore(writer);
		}
		protected override int GetSize() {
			return 4 + base.GetSize();
		}
	}
	#endregion
}
