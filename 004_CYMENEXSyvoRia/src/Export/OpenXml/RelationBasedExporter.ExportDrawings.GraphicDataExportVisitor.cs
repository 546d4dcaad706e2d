/*
 * Writes the graphic data element for a drawing object: the object calls back the matching Visit
 * overload, which forwards to a RelationBasedExporter method. Pictures, shapes, connection shapes,
 * form controls and simple text boxes have empty handlers and produce nothing here.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region GraphicDataExportVisitor
	public class GraphicDataExportVisitor : IDrawingObjectVisitor {
		readonly RelationBasedExporter exporter;
		public GraphicDataExportVisitor(RelationBasedExporter exporter) {
			this.exporter = exporter;
		}
		#region IDrawingObjectVisitor Members
		public void Visit(Picture picture) {
		}
		public void Visit(Chart chart) {
			// Charts that ShouldExportChart rejects are skipped, so no graphic data is written for
			// them.
			if (!this.exporter.ShouldExportChart(chart))
				return;
			this.exporter.ExportChartGraphicDataElement(chart);
		}
		public void Visit(ModelShape shape) {
		}
		public void Visit(GroupShape groupShape) {
			// Only a locked canvas group writes graphic data here. The cast through object lets
			// the GroupShape be passed on as a LockedCanvas.
			if (groupShape.DrawingType == DrawingObjectType.LockedCanvas)
				this.exporter.ExportLockedCanvasGraphicDataElement((LockedCanvas)(object)groupShape);
		}
		public void Visit(ConnectionShape connectionShape) {
		}
		public void Visit(FormControlBase formControl) {
		}
		public void Visit(SmartArtDiagram smartArt) {
			this.exporter.ExportSmartArtGraphicDataElement(smartArt);
		}
		public void Visit(SlicerFloatingObject slicerFloatingObject) {
			this.exporter.ExportSlicerGraphicDataElement(slicerFloatingObject);
		}
		public void Visit(TimelineFloatingObject timelineFloatingObject) {
			this.exporter.ExportTimelineGraphicDataElement(timelineFloatingObject);
		}
		public void Visit(ChartEx chartEx) {
			this.exporter.ExportChartExGraphicDataElement(chartEx);
		}
		public void Visit(SimpleTextBox simpleTextBox) {
		}
		#endregion
	}
	#endregion
}
