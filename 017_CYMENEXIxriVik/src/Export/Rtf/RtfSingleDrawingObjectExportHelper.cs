/*
 * Writes a top-level drawing object that sits in its own container run. Before the visitor
 * dispatch it writes the inline marker, the container layout, the container's non-visual
 * properties and any wrap polygon. It then defers to the base visitor. Container locks are taken
 * from the run's graphic frame properties.
 */
using System;
using System.Text;
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Export;

namespace CYMENEX.IxriVik.Export.Rtf
{
	#region RtfSingleDrawingObjectExportHelper
	public class RtfSingleDrawingObjectExportHelper : RtfDrawingObjectExportHelperBase {
		readonly DrawingObjectContainerRun drawingObjectRun;
		public RtfSingleDrawingObjectExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, RtfDocumentExporterOptions documentExporterOptions, System.Action<PieceTable> exportTextBoxPieceTable, DrawingObjectContainerRun drawingObjectRun)
			: base(pieceTable, rtfBuilder, documentExporterOptions, exportTextBoxPieceTable) {
			this.drawingObjectRun = drawingObjectRun;
		}
		protected DrawingObjectContainerRun DrawingObjectRun { get { return drawingObjectRun; } }
		protected override bool ISChildDrawingObject { get { return false; } }
		/// <summary>
		/// The container-level properties must be written before base.Export, which writes the
		/// object's own properties.
		/// </summary>
		public override void Export(IDrawingObject drawingObject) {
			WritePseudoInline(DrawingObjectRun.Inline);
			ProcessContainerProperties(DrawingObjectRun);
			// A canvas takes its non-visual properties from the run and sets the canvas flag;
			// other objects use their own properties.
			if (drawingObject.Type == DrawingObjectType.Canvas)
				ProcessContainerNonVisualDrawingProperties(DrawingObjectRun.DrawingObjectProperties, true);
			else
				ProcessContainerNonVisualDrawingProperties(drawingObject.NonVisualDrawingProperties, false);
			ProcessTextWrap(DrawingObjectRun);
			base.Export(drawingObject);
		}
		protected virtual void ProcessContainerProperties(DrawingObjectContainerRun run) {
			RtfContainerPropertiesExportHelper containerPropertiesExportHelper = new RtfContainerPropertiesExportHelper(PieceTable, RtfBuilder);
			containerPropertiesExportHelper.Export(run);
		}
		void WritePseudoInline(bool inline) {
			if (inline)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.PseudoInline, true);
		}
		void ProcessContainerNonVisualDrawingProperties(NonVisualDrawingObjectProperties nonVisualDrawingObjectProperties, bool isCanvas) {
			RtfNonVisualDrawingObjectPropertiesHelper nonVisualPropertiesHelper = new RtfNonVisualDrawingObjectPropertiesHelper(PieceTable, RtfBuilder, isCanvas);
			nonVisualPropertiesHelper.Export(nonVisualDrawingObjectProperties);
		}
		void ProcessTextWrap(DrawingObjectContainerRun run) {
			WrapAroundPolygon textWrap = run.TextWrap as WrapAroundPolygon;
			// Only wrap-around-polygon wrapping writes vertices, and an empty polygon writes
			// nothing.
			if (textWrap == null)
				return;
			WrapPolygon polygon = textWrap.WrapPolygon;
			if (polygon.Count == 0)
				return;
			// The string is "8;", the vertex count, and then ";(x,y)" for each vertex. Points
			// (1,2) and (3,4) give "8;2;(1,2);(3,4)".
			StringBuilder polygonVertices = new StringBuilder(string.Format("8;{0}", polygon.Count));
			for (int i = 0; i < polygon.Count; i++)
				polygonVertices.Append(string.Format(";({0},{1})", polygon[i].X, polygon[i].Y));
			RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.WrapPolygonVertices, polygonVertices.ToString());
			// Marks the polygon as edited only after the vertices have been written.
			if (polygon.Edited)
				this.RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.EditedWrap, true);
		}
		protected override void ProcessContainerLocks(bool noChangeAspectDefaultValue) {
			// The locks come from the run's graphic frame, not from the drawing object; the
			// default chosen by the base visit method is passed through.
			new RtfGraphicalObjectFrameLockingHelper(PieceTable, this.RtfBuilder, noChangeAspectDefaultValue).Export(drawingObjectRun.GraphicFrameProperties.Locks);
		}
	}
	#endregion
}
