/*
 * Writes shapes, pictures, groups and connectors placed on a chart as chart-drawing anchor
 * elements. Walk goes through the container in z-order, skips absolutely anchored objects, and
 * visits the rest. Each visit opens an anchor element: relSizeAnchor for two-cell anchors,
 * absSizeAnchor for one-cell anchors. It then writes the position and hands the object's body to
 * the exporter's matching Export…Core method. The anchor element is closed in a finally block.
 */
namespace CYMENEX.SyvoRia.Export.OpenXml {
	using CYMENEX.Office;
	using CYMENEX.SyvoRia.Model;
	#region UserShapesExportWalker
	internal class UserShapesExportWalker : IDrawingObjectVisitor { 
		const string ChartDrawingNamespace = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing";
		readonly RelationBasedExporter exporter;
		public UserShapesExportWalker(RelationBasedExporter exporter) {
			this.exporter = exporter;
		}
		public void Walk(IDrawingObjectsContainer container) {
			// Iteration follows z-order, so the written anchors keep the objects' stacking order.
			foreach (IDrawingObject drawingObject in container.DrawingObjectsByZOrderCollections) {
				if (drawingObject.AnchorType == AnchorType.Absolute)
					continue;
				drawingObject.Visit(this);
			}
		}
		/// <summary>
		/// Only TwoCell and OneCell write an element; Walk filters out Absolute before any visit
		/// reaches here.
		/// </summary>
		void WriteStartElement(AnchorType anchorType) {
			switch(anchorType) { 
				case AnchorType.TwoCell: 
					exporter.WriteStartElement(RelationBasedExporter.ChartDrawingPrefix, "relSizeAnchor", ChartDrawingNamespace);
					break;
				case AnchorType.OneCell: 
					exporter.WriteStartElement(RelationBasedExporter.ChartDrawingPrefix, "absSizeAnchor", ChartDrawingNamespace);
					break;
			}
		}
		void WriteStartElement(string tag) {
			exporter.WriteStartElement(tag, ChartDrawingNamespace);
		}
		void WriteEndElement() {
			exporter.WriteEndElement();
		}
		void IDrawingObjectVisitor.Visit(Picture picture) {
			WriteStartElement(picture.AnchorType);
			// Position elements must come before the picture body inside the anchor, so
			// ExportChartAnchor runs first.
			try {
				ExportChartAnchor(picture);
				exporter.ExportPictureCore(picture, ChartDrawingNamespace);
			}
			finally {
				WriteEndElement();
			}
		}
		void IDrawingObjectVisitor.Visit(Chart chart) {
		}
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			WriteStartElement(shape.AnchorType);
			try {
				ExportChartAnchor(shape);
				exporter.ExportShapeCore(shape, ChartDrawingNamespace);
			}
			finally {
				WriteEndElement();
			}
		}
		void IDrawingObjectVisitor.Visit(GroupShape groupShape) {
			WriteStartElement(groupShape.AnchorType);
			try {
				ExportChartAnchor(groupShape);
				exporter.ExportGroupShapeCore(groupShape, ChartDrawingNamespace);
			}
			finally {
				WriteEndElement();
			}
		}
		void IDrawingObjectVisitor.Visit(ConnectionShape connectionShape) {
			WriteStartElement(connectionShape.AnchorType);
			try {
				ExportChartAnchor(connectionShape);
				exporter.ExportConnectionShapeCore(connectionShape, ChartDrawingNamespace);
			}
			finally {
				WriteEndElement();
			}
		}
		void IDrawingObjectVisitor.Visit(FormControlBase formControl) {
		}
		void IDrawingObjectVisitor.Visit(SmartArtDiagram smartArt) {
		}
		void IDrawingObjectVisitor.Visit(SlicerFloatingObject slicerFloatingObject) {
		}
		void IDrawingObjectVisitor.Visit(TimelineFloatingObject timelineFloatingObject) {
		}
		void IDrawingObjectVisitor.Visit(ChartEx chartEx) {
		}
		void IDrawingObjectVisitor.Visit(SimpleTextBox simpleTextBox) {
		}
		protected internal void ExportChartAnchor(IDrawingObject drawingObject) {
			// TwoCell writes from and to points. Every other anchor type writes a from point plus
			// an ext size in EMU.
			switch (drawingObject.AnchorType) {
				case AnchorType.TwoCell: ExportRelativeAnchor(drawingObject); break;
				default: ExportAbsoluteAnchor(drawingObject); break;
			}
		}
		void ExportRelativeAnchor(IDrawingObject drawingObject) {
			ChartAnchor anchor = drawingObject.DrawingObject.ChartAnchor;
			ExportAnchorSize("from", anchor.FromX, anchor.FromY);
			ExportAnchorSize("to", anchor.ToX, anchor.ToY);
		}
		void ExportAbsoluteAnchor(IDrawingObject drawingObject) {
			ChartAnchor anchor = drawingObject.DrawingObject.ChartAnchor;
			ExportAnchorSize("from", anchor.FromX, anchor.FromY);
			ExportShapeExtent(drawingObject);
		}
		/// <summary>
		/// Writes a point element with x and y children in the chart-drawing namespace.
		/// </summary>
		void ExportAnchorSize(string tag, float x, float y) {
			WriteStartElement(tag);
			try {
				// Invariant culture keeps the decimal point, so 0.5 is written as "0.5" rather
				// than "0,5" under a comma-decimal culture.
				exporter.WriteString("x", ChartDrawingNamespace, x.ToString(System.Globalization.CultureInfo.InvariantCulture));
				exporter.WriteString("y", ChartDrawingNamespace, y.ToString(System.Globalization.CultureInfo.InvariantCulture));
			} finally {
				WriteEndElement();
			}
		}
		void ExportShapeExtent(IDrawingObject drawing) {
			DocumentModelUnitConverter converter = exporter.Workbook.UnitConverter;
			ChartAnchor ChartAnchor = (drawing as IDrawingObject).DrawingObject.ChartAnchor;
			// The casts drop any fraction before conversion, so a Cx of 10.7 model units is
			// converted as 10.
			int width = converter.ModelUnitsToEmu((int)ChartAnchor.Cx);
			int height = converter.ModelUnitsToEmu((int)ChartAnchor.Cy);
			WriteStartElement("ext");
			try {
				// The EMU integers go through ToString without a culture argument.
				exporter.WriteStringValue("cx", width.ToString());
				exporter.WriteStringValue("cy", height.ToString());
			}
			finally {
				WriteEndElement();
			}
		}
	}
	#endregion
}
