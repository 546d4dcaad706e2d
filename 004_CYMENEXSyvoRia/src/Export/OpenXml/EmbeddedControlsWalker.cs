/*
 * Gathers a container's form controls and formula-driven pictures into one EmbeddedControlInfo. It
 * does this by visiting each drawing object, and it recurses into group shapes. The exporter
 * decides which form controls qualify. Every other object kind adds nothing.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region EmbeddedControlsWalker
	internal class EmbeddedControlsWalker : IDrawingObjectVisitor {
		readonly RelationBasedExporter exporter;
		/// <summary>
		/// Created once per walker, so a second GetEmbeddedControlsForExport call appends to the
		/// same lists and returns the same instance.
		/// </summary>
		readonly EmbeddedControlInfo controls;
		public EmbeddedControlsWalker(RelationBasedExporter exporter) {
			this.exporter = exporter;
			controls = new EmbeddedControlInfo();
		}
		/// <summary>
		/// Only top-level objects are enumerated here; nested ones are reached through the
		/// GroupShape visit.
		/// </summary>
		public EmbeddedControlInfo GetEmbeddedControlsForExport(IDrawingObjectsContainer container) {
			foreach (var drawingObject in container.DrawingObjects)
				drawingObject.Visit(this);
			return controls;
		}
		void IDrawingObjectVisitor.Visit(Picture picture) {
			// A picture counts as a camera tool only when it has a picture formula; plain pictures
			// are skipped.
			if (picture.HasPictureFormula)
				controls.CameraTools.Add(picture);
		}
		void IDrawingObjectVisitor.Visit(Chart chart) {
			/// Chart can't be embedded control
		}
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			/// Shape can't be embedded control
		}
		void IDrawingObjectVisitor.Visit(GroupShape groupShape) {
			// Recurses so that controls inside groups, at any depth, land in the same flat lists.
			foreach (var drawingObject in groupShape.DrawingObjects)
				drawingObject.Visit(this);
		}
		void IDrawingObjectVisitor.Visit(ConnectionShape connectionShape) {
			/// ConnectionShape can't be embedded control
		}
		void IDrawingObjectVisitor.Visit(FormControlBase formControl) {
			if (exporter.ShouldExportEmbeddedControl(formControl))
				controls.FormControls.Add(formControl);
		}
		void IDrawingObjectVisitor.Visit(SmartArtDiagram smartArt) {
			/// SmartArtDiagram can't be embedded control
		}
		void IDrawingObjectVisitor.Visit(SlicerFloatingObject slicerFloatingObject) {
		}
		void IDrawingObjectVisitor.Visit(TimelineFloatingObject timelineFloatingObject) {
		}
		void IDrawingObjectVisitor.Visit(ChartEx chartEx) {
		}
		void IDrawingObjectVisitor.Visit(SimpleTextBox simpleTextBox) {
		}
	}
	#endregion
}
