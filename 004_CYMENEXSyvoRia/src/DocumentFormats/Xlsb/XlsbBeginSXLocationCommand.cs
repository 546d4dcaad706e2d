/*
 * Reads and writes the pivot table location record: a range structure followed by five 32-bit ints
 * giving the first header row, first data row, first data column, and the row and column page
 * counts. Execute copies these onto the Location of the builder's current pivot table through its
 * Core setters, so the view record must already have created that table. Record 313 closes the
 * block, and no other nested records are mapped.
 */
using System;
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginSXLocationCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(313, typeof(XlsbEndCommand)));
			return factory;
		}
		public UncheckedRfx Range { get; set; }
		public int FirstHeaderRow { get; set; }
		public int FirstDataRow { get; set; }
		public int FirstDataCol { get; set; }
		public int RowPageCount { get; set; }
		public int ColPageCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Range = UncheckedRfx.FromStream(reader);
			FirstHeaderRow = reader.ReadInt32();
			FirstDataRow = reader.ReadInt32();
			FirstDataCol = reader.ReadInt32();
			RowPageCount = reader.ReadInt32();
			ColPageCount = reader.ReadInt32();
		}
		/// <summary>
		/// The file stores the header row, data row and data column as offsets from the range's
		/// top-left cell, the same way the model keeps them.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotTableLocation location = contentBuilder.CurrentPivotTable.Location;
			// The unchecked range is resolved against the builder's current worksheet, so that
			// worksheet must be set before this record runs.
			location.SetRangeCore(Range.ToCellRange(contentBuilder.CurrentWorksheet));
			location.SetFirstHeaderRowCore(FirstHeaderRow);
			location.SetFirstDataRowCore(FirstDataRow);
			location.SetFirstDataColumnCore(FirstDataCol);
			location.SetRowPageCountCore(RowPageCount);
			location.SetColumnPageCountCore(ColPageCount);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			Range.Write(writer);
			writer.Write(FirstHeaderRow);
			writer.Write(FirstDataRow);
			writer.Write(FirstDataCol);
			writer.Write(RowPageCount);
			writer.Write(ColPageCount);
		}
		protected override int GetSize() {
			// The five ints take 20 bytes, so the fixed 36 leaves 16 bytes for the range
			// structure.
			return 36;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
