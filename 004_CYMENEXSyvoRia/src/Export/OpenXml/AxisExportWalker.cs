/*
 * Routes each axis kind to the exporter's shared GenerateAxisContent overloads through the visitor
 * interface, so one call on an axis picks the matching overload by the axis's static type.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region AxisExportWalker
	public class AxisExportWalker : IAxisVisitor {
		readonly RelationBasedExporter exporter;
		public AxisExportWalker(RelationBasedExporter exporter) {
			this.exporter = exporter;
		}
		#region IAxisVisitor Members
		public void Visit(CategoryAxis axis) {
			exporter.GenerateAxisContent(axis);
		}
		public void Visit(ValueAxis axis) {
			exporter.GenerateAxisContent(axis);
		}
		public void Visit(DateAxis axis) {
			exporter.GenerateAxisContent(axis);
		}
		public void Visit(SeriesAxis axis) {
			exporter.GenerateAxisContent(axis);
		}
		#endregion
	}
	#endregion
}
