/*
 * Exports the children of a group-like drawing container in order. Each child is visited and
 * forwarded to the RelationBasedExporter core routine for its kind, along with the namespace the
 * group is written in. The constructor asks the exporter once whether the group goes out as
 * alternate content, and Walk then does the traversal. Nested groups go back through the
 * exporter's group routines, and some kinds are written only under one particular namespace.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region GroupShapeDrawingsWalker
	class GroupShapeDrawingsWalker : IDrawingObjectVisitor {
		const string Drawing2010Namespace = "http://schemas.microsoft.com/office/drawing/2010/main";
		const string SpreadsheetDrawingNamespace = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
		const string DrawingMainNamespace = "http://schemas.openxmlformats.org/drawingml/2006/main";

		readonly RelationBasedExporter exporter;
		readonly IDrawingObjectsContainer drawingsContainer;
		readonly string currentNamespace;
		readonly bool alternateContent;

		public GroupShapeDrawingsWalker(RelationBasedExporter exporter, IDrawingObjectsContainer groupShape, string currentNamespace) {
			this.exporter = exporter;
			this.drawingsContainer = groupShape;
			this.currentNamespace = currentNamespace;
			// This is computed once per walker, so every form control in this container gets the
			// same answer.
			this.alternateContent = this.exporter.ExportGroupShapeAsAlternateContent(groupShape);
		}
		public void Walk() {
			foreach (IDrawingObject item in this.drawingsContainer.DrawingObjects)
				item.Visit(this);
		}
		#region IDrawingObjectVisitor implementation
		public void Visit(Picture picture) {
			if (!picture.HasPictureFormula) {
				this.ExportPicture(picture);
				return;
			}
			// A picture with a formula is wrapped in alternate content with one choice that
			// requires the a14 prefix bound to the 2010 drawing namespace. The empty fallback
			// delegate writes nothing for readers that lack it.
			ChoiceExportHelper pictureFormulaChoice = new ChoiceExportHelper(() => this.ExportPicture(picture), new KeyValuePair<string, string>[] { new KeyValuePair<string, string>("a14", Drawing2010Namespace) });
			this.exporter.ExportAlternateContent(new ChoiceExportHelper[] { pictureFormulaChoice }, delegate { });
		}
		void ExportPicture(Picture picture) {
			// CheckRotationAndSwapBox runs once before and once after the core write. Shapes,
			// groups and connection shapes use the same pairing, so keep both calls around any
			// change to the write.
			picture.CheckRotationAndSwapBox();
			this.exporter.ExportPictureCore(picture, currentNamespace);
			picture.CheckRotationAndSwapBox();
		}
		public void Visit(Chart chart) {
			this.exporter.CreateDrawingChartContent(chart, this.currentNamespace);
		}
		public void Visit(ModelShape shape) {
			shape.CheckRotationAndSwapBox();
			this.exporter.ExportShapeCore(shape, this.currentNamespace);
			shape.CheckRotationAndSwapBox();
		}
		public void Visit(GroupShape groupShape) {
			if (groupShape.DrawingType == DrawingObjectType.LockedCanvas)
				this.exporter.ExportLockedCanvas((LockedCanvas)(object)groupShape, this.currentNamespace);
			else {
				groupShape.CheckRotationAndSwapBox();
				this.exporter.ExportGroupShapeCore(groupShape, this.currentNamespace);
				groupShape.CheckRotationAndSwapBox();
			}
		}
		public void Visit(ConnectionShape connectionShape) {
			connectionShape.CheckRotationAndSwapBox();
			this.exporter.ExportConnectionShapeCore(connectionShape, this.currentNamespace);
			connectionShape.CheckRotationAndSwapBox();
		}
		public void Visit(FormControlBase formControl) {
			// Inside a group that is already written as alternate content, the control is written
			// directly. Otherwise it is wrapped in its own a14 choice with an empty fallback.
			if (this.alternateContent) {
				this.exporter.ExportFormControlShapeCore(formControl);
				return;
			}
			ChoiceExportHelper formControlChoice = new ChoiceExportHelper(() => this.exporter.ExportFormControlShapeCore(formControl), new KeyValuePair<string, string>[] { new KeyValuePair<string, string>("a14", Drawing2010Namespace) });
			this.exporter.ExportAlternateContent(new ChoiceExportHelper[] { formControlChoice }, delegate { });
		}
		public void Visit(SmartArtDiagram smartArt) {
			this.exporter.ExportSmartArt(smartArt, this.currentNamespace);
		}
		public void Visit(SlicerFloatingObject slicerFloatingObject) {
			// Slicers and timelines are written only when the group is in the spreadsheet drawing
			// namespace. Under any other namespace they are dropped.
			if (this.currentNamespace == SpreadsheetDrawingNamespace)
				this.exporter.ExportSlicerFloatingObject(slicerFloatingObject);
		}
		public void Visit(TimelineFloatingObject timelineFloatingObject) {
			if (this.currentNamespace == SpreadsheetDrawingNamespace)
				this.exporter.ExportTimelineFloatingObject(timelineFloatingObject);
		}
		public void Visit(ChartEx chartEx) {
			this.exporter.ExportChartExDrawingContent(chartEx);
		}
		public void Visit(SimpleTextBox simpleTextBox) {
			// Simple text boxes are written only under the main drawing namespace.
			if (this.currentNamespace == DrawingMainNamespace)
				this.exporter.ExportTextShape(simpleTextBox, currentNamespace);
		}
		#endregion
	}
	#endregion
}
