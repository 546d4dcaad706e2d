/*
 * Reads and writes a twelve-byte record holding the row, column and sheet id of a cell that uses a
 * real-time-data topic. It adds that cell to the topic being collected by the enclosing topic
 * record.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbVolatileDependencyReferenceCommand : XlsbCommandBase {
		public int Row { get; set; }
		public int Column { get; set; }
		public int TabIndex { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Row = reader.ReadInt32();
			Column = reader.ReadInt32();
			TabIndex = reader.ReadInt32();
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write(Row);
			writer.Write(Column);
			writer.Write(TabIndex);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			Model.Worksheet sheet = (Model.Worksheet)contentBuilder.DocumentModel.GetSheetById(TabIndex);
			// GetCellOrCreate takes the column first. The list exists only after the topic
			// record's Initialize has run.
			contentBuilder.CurrentRtdTopicReferences.Add(sheet.GetCellOrCreate(Column, Row));
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			return 12;
		}
	}
}
