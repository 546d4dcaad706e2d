/*
 * Reads and writes the fixed 18-byte header record that opens a block of data validations in an
 * XLSB stream. Its factory maps record type 64 to data-validation entries and 574 to the closing
 * record. ReadCore and WriteCore use the same field order, and the reserved fourth integer is
 * skipped on read and written back as zero.
 */
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using System.IO;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginDataValidationsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory result = new XlsbCommandFactory();
			result.AddCommandInfo(new XlsCommandInfo(64, typeof(XlsbDataValidationCommand)));
			result.AddCommandInfo(new XlsCommandInfo(574, typeof(XlsbEndCommand)));
			return result;
		}
		public bool InputWindowClosed { get; set; }
		public int XLeft { get; set; }
		public int YTop { get; set; }
		public int RecordCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only the lowest bit of the 16-bit flags is kept, so any other set bits are lost on a
			// round trip.
			InputWindowClosed = (reader.ReadInt16() & 0x01) > 0;
			XLeft = reader.ReadInt32();
			YTop = reader.ReadInt32();
			reader.ReadInt32();
			RecordCount = reader.ReadInt32();
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(InputWindowClosed ? (short)1 : (short)0);
			writer.Write(XLeft);
			writer.Write(YTop);
			writer.Write((int)0);
			writer.Write(RecordCount);
		}
		protected override int GetSize() {
			return 4 * sizeof(int) + sizeof(short);
		}
	}
}
