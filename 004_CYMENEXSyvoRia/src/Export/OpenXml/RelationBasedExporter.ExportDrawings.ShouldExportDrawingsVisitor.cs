/*
 * Decides whether a container holds anything to export. It counts the children that pass the
 * exporter's per-kind switches and reports whether the count is above zero. Nested groups recurse
 * through the same method, and a group counts as one item only when something inside it counts.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region ShouldExportDrawingsVisitor
	class ShouldExportDrawingsVisitor : IDrawingObjectVisitor {
		#region TotalDrawingsCount
		int TotalDrawingsCount { get; set; }
		#endregion
		#region OpenXmlExporter
		RelationBasedExporter OpenXmlExporter { get; set; }
		#endregion
		public ShouldExportDrawingsVisitor(RelationBasedExporter openXmlExporter) {
			this.OpenXmlExporter = openXmlExporter;
		}
		public bool ShouldExportDrawingFromContainer(IDrawingObjectsContainer drawingObjectsContainer) {
			// The running count is saved and restored because a nested group re-enters this method
			// in the middle of a walk. For example, with an outer count of 1, a group holding only
			// a chart while charts are off gives 0 and returns false, and the outer count goes
			// back to 1.
			int previoustotalDrawingCount = this.TotalDrawingsCount;
			this.TotalDrawingsCount = 0;
			bool result;
			foreach (IDrawingObject item in drawingObjectsContainer.DrawingObjects)
				item.Visit(this);
			// An empty container gives 0 and therefore false.
			result = this.TotalDrawingsCount > 0;
			this.TotalDrawingsCount = previoustotalDrawingCount;
			return result;
		}
		#region  IDrawingObjectVisitor  Members
		public void Visit(Picture picture) {
			if(this.OpenXmlExporter.ShouldExportPictures)
				this.TotalDrawingsCount ++;
		}
		public void Visit(Chart chart) {
			if(this.OpenXmlExporter.ShouldExportCharts)
				this.TotalDrawingsCount ++;
		}
		public void Visit(ModelShape shape) {
			if(this.OpenXmlExporter.ShouldExportShapes)
				this.TotalDrawingsCount ++;
		}
		public void Visit(GroupShape groupShape) {
			if(this.ShouldExportDrawingFromContainer(groupShape))
				this.TotalDrawingsCount ++;
		}
		public void Visit(ConnectionShape connectionShape) {
			if(this.OpenXmlExporter.ShouldExportShapes)
				this.TotalDrawingsCount ++;
		}
		public void Visit(FormControlBase formControl) {
			if(this.OpenXmlExporter.ShouldExportShapes)
				this.TotalDrawingsCount ++;
		}
		public void Visit(SmartArtDiagram smartArt) {
			if(this.OpenXmlExporter.ShouldExportShapes)
				this.TotalDrawingsCount ++;
		}
		public void Visit(SlicerFloatingObject slicerFloatingObject) {
			// Slicers and timelines count regardless of any exporter switch.
			this.TotalDrawingsCount ++;
		}
		public void Visit(TimelineFloatingObject timelineFloatingObject) {
			this.TotalDrawingsCount ++;
		}
		public void Visit(ChartEx chartEx) {
			if(this.OpenXmlExporter.ShouldExportCharts)
				this.TotalDrawingsCount ++;
		}
		public void Visit(SimpleTextBox simpleTextBox) {
			// A text box also needs text properties to count.
			if(this.OpenXmlExporter.ShouldExportShapes && simpleTextBox.HasTextProperties)
				this.TotalDrawingsCount ++;
		}
		#endregion
	}
	#endregion
}
