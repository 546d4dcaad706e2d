/*
 * Routes each chart view kind to its own Generate…ChartView method on the exporter. When a view is
 * visited, double dispatch selects the method for its concrete type, with no type checks or casts
 * here. The walker holds no state besides the exporter, so one instance can visit any number of
 * views. Sixteen view kinds are handled, and each maps to exactly one exporter method of the
 * matching name.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region ChartViewsExportWalker
	public class ChartViewsExportWalker : IChartViewVisitor {
		readonly RelationBasedExporter exporter;
		public ChartViewsExportWalker(RelationBasedExporter exporter) {
			this.exporter = exporter;
		}
		#region IChartViewVisitor Members
		public void Visit(Area3DChartView view) {
			exporter.GenerateArea3DChartView(view);
		}
		public void Visit(AreaChartView view) {
			exporter.GenerateAreaChartView(view);
		}
		public void Visit(Bar3DChartView view) {
			exporter.GenerateBar3DChartView(view);
		}
		public void Visit(BarChartView view) {
			exporter.GenerateBarChartView(view);
		}
		public void Visit(BubbleChartView view) {
			exporter.GenerateBubbleChartView(view);
		}
		public void Visit(DoughnutChartView view) {
			exporter.GenerateDoughnutChartView(view);
		}
		public void Visit(Line3DChartView view) {
			exporter.GenerateLine3DChartView(view);
		}
		public void Visit(LineChartView view) {
			exporter.GenerateLineChartView(view);
		}
		public void Visit(OfPieChartView view) {
			exporter.GenerateOfPieChartView(view);
		}
		public void Visit(Pie3DChartView view) {
			exporter.GeneratePie3DChartView(view);
		}
		public void Visit(PieChartView view) {
			exporter.GeneratePieChartView(view);
		}
		public void Visit(RadarChartView view) {
			exporter.GenerateRadarChartView(view);
		}
		public void Visit(ScatterChartView view) {
			exporter.GenerateScatterChartView(view);
		}
		public void Visit(StockChartView view) {
			exporter.GenerateStockChartView(view);
		}
		public void Visit(Surface3DChartView view) {
			exporter.GenerateSurface3DChartView(view);
		}
		public void Visit(SurfaceChartView view) {
			exporter.GenerateSurfaceChartView(view);
		}
		#endregion
	}
	#endregion
}
