/*
 * Forwards every series kind to the exporter's GenerateSeriesContent overloads through the visitor
 * interface. Overload resolution on each parameter's static type picks the overload for the
 * concrete series, so the exporter sees the exact series type with no casts. Eight series kinds
 * are handled.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region SeriesExportWalker
	public class SeriesExportWalker : ISeriesVisitor {
		readonly RelationBasedExporter exporter;
		public SeriesExportWalker(RelationBasedExporter exporter) {
			this.exporter = exporter;
		}
		#region ISeriesVisitor Members
		public void Visit(AreaSeries series) {
			exporter.GenerateSeriesContent(series);
		}
		public void Visit(BarSeries series) {
			exporter.GenerateSeriesContent(series);
		}
		public void Visit(BubbleSeries series) {
			exporter.GenerateSeriesContent(series);
		}
		public void Visit(LineSeries series) {
			exporter.GenerateSeriesContent(series);
		}
		public void Visit(PieSeries series) {
			exporter.GenerateSeriesContent(series);
		}
		public void Visit(RadarSeries series) {
			exporter.GenerateSeriesContent(series);
		}
		public void Visit(ScatterSeries series) {
			exporter.GenerateSeriesContent(series);
		}
		public void Visit(SurfaceSeries series) {
			exporter.GenerateSeriesContent(series);
		}
		#endregion
	}
	#endregion
}
