/*
 * One merged range stored as four 32-bit values: first row, last row, first column, last column.
 * ReadCore keeps them, and Execute adds the range to the current worksheet's merged cells.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbMergedCellCommand : XlsbCommandBase {
		public int RowFirst {
			get;
			set;
		}
		public int RowLast {
			get;
			set;
		}
		public int ColumnFirst {
			get;
			set;
		}
		public int ColumnLast {
			get;
			set;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			RowFirst = reader.ReadInt32();
			RowLast = reader.ReadInt32();
			ColumnFirst = reader.ReadInt32();
			ColumnLast = reader.ReadInt32();
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Cancellation is checked once per merged range.
			contentBuilder.Importer.CancellationProvider.ThrowIfCancellationRequested();
			Worksheet worksheet = contentBuilder.CurrentWorksheet;
			// The CellRange constructor takes columns before rows, so the order is swapped here. A
			// record with rows 2 to 4 and columns 1 to 3 gives CellRange(worksheet, 1, 2, 3, 4).
			worksheet.MergedCells.AddCore(new CellRange(worksheet, ColumnFirst, RowFirst, ColumnLast, RowLast));
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(RowFirst);
			writer.Write(RowLast);
			writer.Write(ColumnFirst);
			writer.Write(ColumnLast);
		}
		protected override int GetSize() {
			return 4 * 4;
		}
	}
}
