/*
 * Reads a color filter for the current autofilter column: whether it filters by cell fill, and
 * which differential format supplies the color.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbColorFilterCommand : XlsbCommandBase {
		public int DxFid {
			get;
			set;
		}
		public bool CellColor {
			get;
			set;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			DxFid = reader.ReadInt32();
			// Only bit 0 of the second field counts. When it is clear, FilterByCellFill is false.
			contentBuilder.FilterColumn.FilterByCellFill = (reader.ReadInt32() & 0x1) != 0;
			// Converts the record's format id to the style sheet's own index and leaves it on the
			// builder. The column command applies it in its Execute, replacing the 0 set when the
			// column began.
			contentBuilder.FilterColumnDxfIndex = contentBuilder.StyleSheet.GetDifferentialFormatIndex(DxFid);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(DxFid);
			writer.Write(CellColor ? 1 : 0);
		}
		protected override int GetSize() {
			return 4 + 4;
		}
	}
}
