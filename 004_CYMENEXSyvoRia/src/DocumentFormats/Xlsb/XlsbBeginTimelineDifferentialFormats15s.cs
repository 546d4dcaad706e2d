/*
 * Handles the record that opens a list of timeline differential formats. The payload is 8 bytes: 4
 * bytes skipped on read and written as zero, then a 32-bit format count. Inside the block, code
 * 2102 records become timeline differential format commands and code 2104 ends it.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using System.IO;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginTimelineDifferentialFormats15s
	public class XlsbBeginTimelineDifferentialFormats15s : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(2102, typeof(XlsbTimelineDifferentialFormatCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(2104, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public int FormatsCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			FormatsCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			writer.Write(FormatsCount);
		}
		/// <summary>
		/// The 4 reserved bytes plus the 4-byte count, the same bytes ReadCore consumes and
		/// WriteCore emits.
		/// </summary>
		protected override int GetSize() {
			return 8;
		}

	}
	#endregion
}
