/*
 * Writes the graphic-data body of a single drawing object by dispatching on its concrete model
 * type. Shapes, connectors, canvases and groups each write a "uri" value naming their content
 * kind, then open a wps, wpc or wpg element, let the shared exporter fill it, and close it in a
 * finally block. A canvas writes its background and whole formatting, then walks its child items
 * through DrawingsContainerExportWalker. Pictures and charts delegate straight to the exporter.
 * Graphic frames, locked canvases, embedded objects and watermarks write nothing here.
 */
using CYMENEX.Drawing;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenXml {
	#region DrawingObjectExportWalker
	/// <summary>
	/// Holds no state beyond the exporter, so one instance can visit any number of objects in turn.
	/// </summary>
	public class DrawingObjectExportWalker : IDrawingObjectVisitor {
		readonly OpenXmlExporter exporter;
		public DrawingObjectExportWalker(OpenXmlExporter exporter) {
			this.exporter = exporter;
		}
		#region IDrawingObjectVisitor Members
		/// <summary>
		/// The end element sits in finally, so the wps element is closed even when content writing
		/// throws.
		/// </summary>
		public void Visit(ModelShape shape) {
			this.exporter.WriteStringValue("uri", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
			this.exporter.WriteWpsStartElement("wsp");
			try {
				this.exporter.WriteShapeContent(shape);
			}
			finally {
				this.exporter.WriteWpsEndElement();
			}
		}
		public void Visit(ModelConnector connector) {
			this.exporter.WriteStringValue("uri", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
			this.exporter.WriteWpsStartElement("wsp");
			try {
				this.exporter.ExportConnectorContent(connector);
			}
			finally {
				this.exporter.WriteWpsEndElement();
			}
		}
		public void Visit(ModelCanvas canvas) {
			this.exporter.WriteStringValue("uri", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
			this.exporter.WriteWpcStartElement("wpc");
			try {
				// Background and whole formatting are written before the children, so they come
				// first inside the wpc element.
				this.exporter.ExportBackgroundFormatting(canvas.Background);
				this.exporter.ExportWholeE2oFormatting(canvas.Whole);
				// Child items are written by a container walker that is handed the group tag "wgp"
				// and the canvas's own item list.
				DrawingsContainerExportWalker walker = new DrawingsContainerExportWalker(exporter, canvas.Items, "wgp");
				walker.Walk();
			}
			finally {
				this.exporter.WriteWpcEndElement();
			}
		}
		public void Visit(ModelGraphicFrame frame) {
		}
		public void Visit(ModelGroup group) {
			this.exporter.WriteStringValue("uri", "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
			this.exporter.WriteWpgStartElement("wgp");
			try {
				this.exporter.ExportGroupContent(group);
			}
			finally {
				this.exporter.WriteWpgEndElement();
			}
		}
		public void Visit(ModelLockedCanvas lockedCanvas) {
		}
		public void Visit(ModelPicture picture) {
			// No wrapping element is opened here; ExportPicture writes the picture markup itself
			// after the uri value.
			this.exporter.WriteStringValue("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture");
			this.exporter.ExportPicture(picture,null);
		}
		public void Visit(EmbeddedObject embeddedObject) {
		}
		public void Visit(ModelWatermark watermark) {
		}
		public void Visit(ModelChart chart) {
			// With the picture fallback option on, the chart is written as a picture under the
			// picture uri; otherwise ExportChart writes the native chart markup.
			if (this.exporter.ExportChartAsPictureFallback) {
				this.exporter.WriteStringValue("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture");
				this.exporter.ExportChartPicture(chart);
			}
			else
				this.exporter.ExportChart(chart);
		}
		#endregion
	}
	#endregion
}
