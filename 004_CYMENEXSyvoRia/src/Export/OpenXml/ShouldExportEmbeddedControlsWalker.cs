/*
 * Answers whether a container holds at least one drawing object that would be exported as an
 * embedded control. It visits objects in order and stops at the first hit. Form controls count
 * when the exporter approves them, and pictures with a formula count only when includeCameraTool
 * is set. Groups are searched recursively through the same walker.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region ShouldExportEmbeddedControlsWalker
	internal class ShouldExportEmbeddedControlsWalker : IDrawingObjectVisitor {
		readonly RelationBasedExporter exporter;
		readonly bool includeCameraTool;
		/// <summary>
		/// Shared between ShouldExport and the visit methods: each visit that decides something
		/// writes its answer here, and the loop reads it right after.
		/// </summary>
		bool result;
		public ShouldExportEmbeddedControlsWalker(RelationBasedExporter exporter, bool includeCameraTool) {
			this.exporter = exporter;
			this.includeCameraTool = includeCameraTool;
		}
		public bool ShouldExport(IDrawingObjectsContainer container) {
			foreach (var drawingObject in container.DrawingObjects) {
				drawingObject.Visit(this);
				// Checked after every object, so the scan ends at the first match instead of
				// visiting the rest.
				if (result)
					return true;
			}
			return false;
		}
		void IDrawingObjectVisitor.Visit(Picture picture) {
			// When camera tools are excluded, the picture leaves result untouched, so it is
			// treated as not matching.
			if (includeCameraTool)
				result = picture.HasPictureFormula;
		}
		void IDrawingObjectVisitor.Visit(Chart chart) {
			/// Chart can't be embedded control
		}
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			/// Shape can't be embedded control
		}
		void IDrawingObjectVisitor.Visit(GroupShape groupShape) {
			// The nested ShouldExport call walks the group's children with this same instance and
			// returns true as soon as one matches.
			result = ShouldExport(groupShape);
		}
		void IDrawingObjectVisitor.Visit(ConnectionShape connectionShape) {
			/// ConnectionShape can't be embedded control
		}
		void IDrawingObjectVisitor.Visit(FormControlBase formControl) {
			result = exporter.ShouldExportEmbeddedControl(formControl);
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
