/*
 * Two table export states share the base row walk and differ in how cells and rows are closed.
 * Top-level tables use nesting level 1; nested ones take their level from the caller.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfTableExporterState
	public class RtfTableExporterState : RtfTableExporterStateBase {
		public RtfTableExporterState(RtfContentExporter rtfExporter, Table table)
			: base(rtfExporter, table, 1) {
		}
		public override void Export() {
			ExportBase();
		}
		protected override void WriteParagraphEndMark() {
			RtfBuilder.WriteCommand(RtfExportSR.TableEndCell);
		}
		protected override void ExportRow(TableRow row, int rowIndex) {
			// Cells are written before row properties, and the end-of-row command comes last.
			ExportRowCells(row, rowIndex);
			ExportRowProperties(row, rowIndex);
			RtfBuilder.WriteCommand(RtfExportSR.TableEndRow);
		}
	}
	#endregion
	#region RtfNestedTableExporterState
	public class RtfNestedTableExporterState : RtfTableExporterStateBase {
		public RtfNestedTableExporterState(RtfContentExporter rtfExporter, Table table, int nestingLevel)
			: base(rtfExporter, table, nestingLevel) {
		}
		public override void Export() {
			ExportBase();
		}
		protected override void WriteParagraphEndMark() {
			// Each nested cell end is followed by a group holding NoNestedTable and
			// EndOfParagraph.
			RtfBuilder.WriteCommand(RtfExportSR.NestedTableEndCell);
			WriteNoNestedTableGroup();
		}
		protected override void ExportRow(TableRow row, int rowIndex) {
			ExportRowCells(row, rowIndex);
			// Nested row properties are wrapped in their own group, which opens with the
			// NestedTableProperties command.
			RtfBuilder.OpenGroup();
			RtfBuilder.WriteCommand(RtfExportSR.NestedTableProperties);
			ExportRowProperties(row, rowIndex);
			RtfBuilder.WriteCommand(RtfExportSR.NestedTableEndRow);
			RtfBuilder.CloseGroup();
		}
		void WriteNoNestedTableGroup() {
			RtfBuilder.OpenGroup();
			RtfBuilder.WriteCommand(RtfExportSR.NoNestedTable);
			RtfBuilder.WriteCommand(RtfExportSR.EndOfParagraph);
			RtfBuilder.CloseGroup();
		}
	}
	#endregion
}
