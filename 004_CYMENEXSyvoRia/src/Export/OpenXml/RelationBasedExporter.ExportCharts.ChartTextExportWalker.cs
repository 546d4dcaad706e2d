/*
 * Sends each chart text kind to the matching RelationBasedExporter method by double dispatch.
 * Plain ChartText has an empty handler, so only rich text, references and values write anything.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region ChartTextExportWalker
	public class ChartTextExportWalker : IChartTextVisitor {
		readonly RelationBasedExporter exporter;
		public ChartTextExportWalker(RelationBasedExporter exporter) {
			this.exporter = exporter;
		}
		#region IChartTextVisitor Members
		public void Visit(ChartText value) {
		}
		public void Visit(ChartRichText value) {
			this.exporter.ExportRichChartText(value);
		}
		public void Visit(ChartTextRef value) {
			this.exporter.ExportChartTextRef(value);
		}
		public void Visit(ChartTextValue value) {
			this.exporter.ExportChartTextValue(value);
		}
		#endregion
	}
	#endregion
}
