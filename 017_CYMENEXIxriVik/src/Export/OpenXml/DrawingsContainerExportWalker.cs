/*
 * Writes a set of drawing objects as drawing XML by visiting each one through the exporter, in the
 * order the sequence yields them. Shapes and connectors become wsp elements holding non-visual
 * properties and then their content. Groups use a caller-chosen tag and recurse through the
 * exporter's group export. Pictures and charts are passed straight to the exporter, and canvases,
 * graphic frames, locked canvases, embedded objects and watermarks produce no output.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.OpenXml {
    public class DrawingsContainerExportWalker : IDrawingObjectVisitor {
        readonly OpenXmlExporter exporter;
        readonly IEnumerable<IDrawingObject> items;
        /// <summary>
        /// Element name for groups, supplied by the caller, so one walker serves different group
        /// contexts.
        /// </summary>
        readonly string groupTag;
        public DrawingsContainerExportWalker(OpenXmlExporter exporter, IEnumerable<IDrawingObject> items, string groupTag) {
            this.exporter = exporter;
            this.items = items;
            this.groupTag = groupTag;
        }
        /// <summary>
        /// The walk is single-pass: each item calls back into the Visit overload that matches its
        /// type.
        /// </summary>
        public void Walk() {
            foreach (IDrawingObject item in items) {
                item.Accept(this);
            }
        }
        /// <summary>
        /// The finally block closes wsp even if writing the content throws.
        /// </summary>
        public void Visit(ModelShape shape) {
            exporter.WriteWpsStartElement("wsp");
            try {
                exporter.ExportNonVisualDrawingProperties(
                    "wps",
                    shape,
                    "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
                exporter.WriteShapeContent(shape);
            }
            finally {
                exporter.WriteWpsEndElement();
            }
        }
        public void Visit(ModelConnector connector) {
            exporter.WriteWpsStartElement("wsp");
            try {
                exporter.ExportNonVisualDrawingProperties(
                    "wps",
                    connector,
                    "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
                exporter.ExportConnectorContent(connector);
            }
            finally {
                exporter.WriteWpsEndElement();
            }
        }
        /// <summary>
        /// Canvases, graphic frames, locked canvases, embedded objects and watermarks are skipped
        /// by this walker.
        /// </summary>
        public void Visit(ModelCanvas canvas) {
        }
        public void Visit(ModelGraphicFrame frame) {
        }
        public void Visit(ModelGroup group) {
            exporter.WriteWpgStartElement(groupTag);
            try {
                exporter.ExportNonVisualDrawingProperties(
                    "wpg",
                    group,
                    "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
                exporter.ExportGroupContent(group);
            }
            finally {
                exporter.WriteWpgEndElement();
            }
        }
        public void Visit(ModelLockedCanvas lockedCanvas) {
        }
        /// <summary>
        /// No extra argument is supplied for the picture.
        /// </summary>
        public void Visit(ModelPicture picture) {
            exporter.ExportPicture(picture, null);
        }
        public void Visit(EmbeddedObject embeddedObject) {
        }
        public void Visit(ModelWatermark watermark) {
        }
        public void Visit(ModelChart chart) {
            exporter.ExportChart(chart);
        }
    }
}
