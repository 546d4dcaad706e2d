/*
 * Imports the non-visual properties of an RTF drawing object: name, description, decorative flag,
 * click hyperlink and hidden state. The container helper applies these through a nested helper
 * that shares the same importer and property info. It then gives the run a new id from the
 * document's DrawingObjectIdManager and copies that id into the drawing object's own non-visual
 * properties.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfNonVisualDrawingObjectPropertiesHelper
	class RtfNonVisualDrawingObjectPropertiesHelper : RtfPropertyImportHelperBase<NonVisualDrawingObjectProperties> {
		public RtfNonVisualDrawingObjectPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(NonVisualDrawingObjectProperties nonVisualDrawingObjectProperties) {
			ProcessName(nonVisualDrawingObjectProperties);
			ProcessDescription(nonVisualDrawingObjectProperties);
			ProcessClickHyperlink(nonVisualDrawingObjectProperties);
			ProcessHidden(nonVisualDrawingObjectProperties);
		}

		void ProcessName(NonVisualDrawingObjectProperties drawingObjectProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.Name,
																  value => drawingObjectProperties.Name = value);
		}

		void ProcessClickHyperlink(NonVisualDrawingObjectProperties drawingObjectProperties) {
			// The tooltip keyword is read only when a hyperlink record exists, and it is written
			// into that record before HyperlinkProperties is built from it.
			HyperlinkInfo hyperlinkInfo = ShapePropertiesInfo.GetPropertyOrNull<HyperlinkInfo>(RtfDrawingKeywords.PihlShape);
			if (hyperlinkInfo == null)
				return;
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.Tooltip,
															  value => hyperlinkInfo.ToolTip = value);
			drawingObjectProperties.ClickHyperlink = new HyperlinkProperties(PieceTable, hyperlinkInfo);
		}

		void ProcessHidden(NonVisualDrawingObjectProperties drawingObjectProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.Hidden,
															  value => drawingObjectProperties.Hidden = value);
		}

		void ProcessDescription(NonVisualDrawingObjectProperties drawingObjectProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.Description,
															  value => drawingObjectProperties.Description = value);
			// Decorative is recomputed on every call from whatever Description holds after the
			// optional assignment. It is true only when Description is exactly two double-quote
			// characters.
			drawingObjectProperties.Decorative = drawingObjectProperties.Description == "\"\"";
		}
	}
	#endregion

	#region RtfContainerNonVisualDrawingObjectPropertiesHelper
	class RtfContainerNonVisualDrawingObjectPropertiesHelper : RtfPropertyImportHelperBase<DrawingObjectContainerRun> {
		public RtfContainerNonVisualDrawingObjectPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(DrawingObjectContainerRun run) {
			 ProcessCommonDrawingObjectProperties(run.DrawingObjectProperties);
			 ProcessId(run);
		}
		void ProcessCommonDrawingObjectProperties(NonVisualDrawingObjectProperties drawingObjectProperties) {
			RtfNonVisualDrawingObjectPropertiesHelper helper = new RtfNonVisualDrawingObjectPropertiesHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(drawingObjectProperties);
		}
		void ProcessId(DrawingObjectContainerRun run) {
			// The id is assigned to the run's properties before the null check, so the run gets an
			// id even when no drawing object is attached; that case only trips an assertion in
			// debug builds.
			int id = Importer.DocumentModel.DrawingObjectIdManager.GetId();
			run.DrawingObjectProperties.Id = id;
			IDrawingObject drawingObject = run.DrawingObject;
			if (drawingObject == null) {
				System.Diagnostics.Debug.Assert(false);
				return;
			}
			drawingObject.NonVisualDrawingProperties.Id = id;
		}
	}
	#endregion

}
