/*
 * Writes the RTF shape properties of a drawing object nested inside a group by overriding parts of
 * the base visitor. It reports itself as a child object, so the non-visual helpers write their
 * child form. Child shape-property helpers replace the top-level ones, non-visual drawing
 * properties are written with the canvas flag off, and group properties go through the inner group
 * helper. It writes no container locks. For an embedded object whose content is an OLE object, the
 * usual picture output is followed by a shape-text group that holds the OLE object with a picture
 * written inside it.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfChildDrawingObjectExportHelper
	public class RtfChildDrawingObjectExportHelper : RtfDrawingObjectExportHelperBase {
		public RtfChildDrawingObjectExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, RtfDocumentExporterOptions documentExporterOptions, Action<PieceTable> exportTextBoxPieceTable)
			: base(pieceTable, rtfBuilder, documentExporterOptions, exportTextBoxPieceTable) {
		}
		/// <summary>
		/// The base passes this flag to every non-visual properties helper it creates.
		/// </summary>
		protected override bool ISChildDrawingObject { get { return true; } }
		protected override RtfShapeExportHelperBase<ShapeProperties> CreatePictureShapePropertiesExportHelper() {
			// Passes the same 75 that the base picture helper receives; only the helper type
			// differs.
			return new RtfChildShapePropertiesExportHelper(PieceTable, RtfBuilder, 75);
		}
		protected override RtfShapeExportHelperBase<ShapeProperties> CreateShapePropertiesExportHelper(ModelShapeBase shapeBase) {
			// The predefined type code comes from the base GetPredefinedTypeCode, so watermarks
			// and text boxes get the same codes as top-level shapes.
			return new RtfChildShapePropertiesExportHelper(PieceTable, RtfBuilder, shapeBase.ShapeStyle, GetPredefinedTypeCode(shapeBase));
		}
		protected override void ProcessNonVisualDrawingProperties(NonVisualDrawingObjectProperties nonVisualDrawingObjectProperties) {
			RtfNonVisualDrawingObjectPropertiesHelper nonVisualDrawingObjectPropertiesExportHelper = new RtfNonVisualDrawingObjectPropertiesHelper(PieceTable, RtfBuilder, false);
			nonVisualDrawingObjectPropertiesExportHelper.Export(nonVisualDrawingObjectProperties);
		}
		protected override void ProcessGroupShapeProperties(GroupShapeProperties groupShapeProperties) {
			RtfInnerGroupShapePropertiesExportHelper innerGroupShapePropertiesExportHelper = new RtfInnerGroupShapePropertiesExportHelper(PieceTable, RtfBuilder);
			innerGroupShapePropertiesExportHelper.Export(groupShapeProperties);
		}
		/// <summary>
		/// Intentionally writes nothing, although the base calls this before each non-visual
		/// properties export.
		/// </summary>
		protected override void ProcessContainerLocks(bool noChangeAspectDefaultValue) {
		}
		protected override void ProcessEmbeddedObject(EmbeddedObject embeddedObject) {
			OleObject oleObject = embeddedObject.Content as OleObject;
			// Both branches run the base picture path first; only OLE content gets the extra
			// shape-text group.
			if (oleObject == null)
				base.ProcessEmbeddedObject(embeddedObject);
			else {
				base.ProcessEmbeddedObject(embeddedObject);
				WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeText), () =>
					RtfBuilder.WriteOleObject(oleObject, () => {
						RtfInlinePictureExportHelper pictureExportHelper = new RtfInlinePictureExportHelper();
						// The DuplicateObjectAsMetafile compatibility option decides how the
						// picture parameters are built from the embedded object.
						RtfShapePictureExportParameters parameters = RtfShapePictureExportParameters.FromEmbeddedOleObject(embeddedObject, Options.Compatibility.DuplicateObjectAsMetafile);
						pictureExportHelper.Export(RtfBuilder, parameters);
					}));
			}
		}
	}
	#endregion
}
