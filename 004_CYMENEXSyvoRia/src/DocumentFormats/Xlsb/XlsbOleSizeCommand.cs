/*
 * Carries the cell range of an OLE object. Execute stores that range on the importer's
 * OleObjectRange, and SetRange fills it from a CellRangeInfo before export. GetSize assumes the
 * range serializes to 16 bytes.
 */
using System;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
using System.IO;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbOleSizeCommand
	public class XlsbOleSizeCommand : XlsbCommandBase {
		public UncheckedRfx Range { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Range = UncheckedRfx.FromStream(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.Importer.OleObjectRange = Range.ToCellRangeInfo();
			return XlsbCommandReturnCode.None;
		}
		public void SetRange(CellRangeInfo rangeInfo) {
			// Arguments go rows first, then columns: first row, last row, first column, last
			// column.
			Range = new UncheckedRfx(rangeInfo.First.Row, rangeInfo.Last.Row, rangeInfo.First.Column, rangeInfo.Last.Column);
		}
		protected override void WriteCore(BinaryWriter writer) {
			Range.Write(writer);
		}
		protected override int GetSize() {
			return 16;
		}
	}
	#endregion
}
