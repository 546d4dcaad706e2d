/*
 * Picks how a drawing object inside a run is written, dispatching on the object's model type.
 * Horizontal-rule shapes and pictures take dedicated paths; other shapes, connectors, canvases and
 * groups go through alternate content tagged wps, wpc or wpg. Locked canvases and plain pictures
 * use the DrawingML writer, and charts use WriteChart.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenXml {
	#region DrawingObjectRunExportWalker
	public class DrawingObjectRunExportWalker : IDrawingObjectVisitor {
		readonly OpenXmlExporter exporter;
		readonly DrawingObjectRun run;
		public DrawingObjectRunExportWalker(OpenXmlExporter exporter, DrawingObjectRun run) {
			this.exporter = exporter;
			this.run = run;
		}
		#region IDrawingObjectVisitor Members
		public void Visit(ModelShape shape) {
			// The run's HorizontalRule flag, not the shape itself, decides between the
			// horizontal-rule path and alternate content.
			if (this.run.ContainerProperties.HorizontalRule)
				this.exporter.ExportHrShape(this.run, shape);
			else
				this.exporter.ExportAlternateContent(this.run, "wps");
		}
		public void Visit(ModelConnector connector) {
			this.exporter.ExportAlternateContent(this.run, "wps");
		}
		public void Visit(ModelCanvas canvas) {
			this.exporter.ExportAlternateContent(this.run, "wpc");
		}
		public void Visit(ModelGraphicFrame frame) {
		}
		public void Visit(ModelGroup group) {
			this.exporter.ExportAlternateContent(this.run, "wpg");
		}
		public void Visit(ModelLockedCanvas lockedCanvas) {
			// A locked canvas takes the same DrawingML path as a picture that is not a horizontal
			// rule.
			this.exporter.WriteDrawingML(this.run);
		}
		public void Visit(ModelPicture picture) {
			if (this.run.ContainerProperties.HorizontalRule)
				this.exporter.ExportHrPicture(this.run, picture);
			else
				this.exporter.WriteDrawingML(this.run);
		}
		public void Visit(EmbeddedObject embeddedObject) {
		}
		public void Visit(ModelWatermark watermark) {
		}
		public void Visit(ModelChart chart) {
			this.exporter.WriteChart(this.run, chart);
		}
		#endregion
	}
	#endregion
}
