/*
 * Writes a top-level drawing object that has a container, such as a canvas. It first runs the
 * single-object export, then writes the container's z-order, and for a canvas it also writes a
 * diagram type of 0.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Export;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfContainerDrawingObjectExportHelper : RtfSingleDrawingObjectExportHelper {
		public RtfContainerDrawingObjectExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, RtfDocumentExporterOptions documentExporterOptions, Action<PieceTable> exportTextBoxPieceTable, DrawingObjectContainerRun drawingObjectRun)
			: base(pieceTable, rtfBuilder, documentExporterOptions, exportTextBoxPieceTable, drawingObjectRun) {
		}
		public override void Export(IDrawingObject drawingObject) {
			base.Export(drawingObject);
			// Runs after base.Export, so these two properties follow all other shape properties in
			// the output.
			WriteContainerObjectZOrder();
			WriteDiagramType(drawingObject.Type);			
		}
		void WriteContainerObjectZOrder() {
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.Dhgt, DrawingObjectRun.ContainerProperties.ZOrder);
		}
		void WriteDiagramType(CYMENEX.IxriVik.Model.DrawingObjectType type) {
			// No diagram type is written for any other object type.
			if (type == CYMENEX.IxriVik.Model.DrawingObjectType.Canvas)
				RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.Dgmt, 0);
		}
	}
}
