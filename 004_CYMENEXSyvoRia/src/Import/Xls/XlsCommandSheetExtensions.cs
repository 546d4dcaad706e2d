/*
 * Reads and writes a sheet extension record that carries a tab color, and applies that color to
 * the current worksheet or chart sheet.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	using CYMENEX.Office.Drawing;
	using CYMENEX.XtraExport.Xls;
	using CYMENEX.Office.Utils;
	using System.IO;
	public class XlsCommandSheetExtensions : XlsCommandBase {
		public int ColorIndex { get; set; }
		public System.Drawing.Color Color { get; set; }
		protected override short GetSize() {
			return 20;
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FutureRecordHeader header = FutureRecordHeader.FromStream(reader);
			uint recordType = reader.ReadUInt32();
			// Only the low 7 bits of the index are kept, so 0x85 becomes 5, which lies below 8 and
			// yields an empty color.
			int value = reader.ReadInt32() & 0x7F;
			// Indexes outside 8..63, or not valid in the palette, reset Color to empty.
			if ((value >= 8) && (value <= 63) && contentBuilder.DocumentModel.StyleSheet.Palette.IsValidColorIndex(value))
				Color = contentBuilder.DocumentModel.StyleSheet.Palette[value];
			else
				Color = System.Drawing.Color.Empty;
			// For a record type of 40, another 20 bytes follow and are skipped.
			if (recordType == 40)
				reader.ReadBytes(20);
		}
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeader header = new FutureRecordHeader();
			header.RecordTypeId = 0x0862;
			header.Write(writer);
			// Writes the value 20 and then ColorIndex; reading sets only Color, never ColorIndex.
			writer.Write(20);
			writer.Write(ColorIndex);
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			contentBuilder.CurrentWorksheet.Properties.SetTabColor(Color);
		}
		protected override void ApplyChartSheetContent(XlsContentBuilder contentBuilder) {
			contentBuilder.CurrentChartsheet.Properties.SetTabColor(Color);
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
