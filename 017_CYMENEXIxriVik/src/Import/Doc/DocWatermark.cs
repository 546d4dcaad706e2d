/*
 * Imports a text watermark shape into a ModelWatermark. Preparation only creates the model and
 * sets its anchor; SetUpDrawingObject, after the base set-up, looks up the text, font name and
 * font size among the shape's properties and copies each one only if it is present. Strings have
 * trailing NUL characters removed. The protection locks are set last from the same properties.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocWatermark
	public class DocWatermark : DocShapeBase<ModelWatermark> {
		public DocWatermark(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocDrawingObjectSource docDrawingObjectDataSource, bool isShapeField) : base(objectInfo, propertyContainer, docDrawingObjectDataSource, isShapeField) {
		}
		public override DrawingObjectType DrawingObjectType { get { return DrawingObjectType.Watermark; } }
		#region Overrides of DocDrawingObject<ModelWatermark>
		protected override ModelWatermark PrepareDrawingObject(PieceTable pieceTable, DocContentBuilder contentBuilder) {
			ModelWatermark modelPicture = new ModelWatermark(pieceTable);
			SetupChildAnchor(modelPicture.ShapeProperties.Transform2D);
			return modelPicture;
		}
		public override void SetUpDrawingObject(ModelWatermark watermark, DocumentModel documentModel) {
			base.SetUpDrawingObject(watermark, documentModel);
			DrawingGeometryText textProperties = OfficeArtPropertiesHelper.GetPropertyByType(OfficeArtProperties, typeof(DrawingGeometryText)) as DrawingGeometryText;
			if (textProperties != null)
				watermark.TextProperties.Text = textProperties.Data.TrimEnd('\0');
			DrawingGeometryTextFontName textName = OfficeArtPropertiesHelper.GetPropertyByType(OfficeArtProperties, typeof(DrawingGeometryTextFontName)) as DrawingGeometryTextFontName;
			if (textName != null)
				watermark.TextProperties.FontName = textName.Data.TrimEnd('\0');
			DrawingGeometryTextSize textSize = OfficeArtPropertiesHelper.GetPropertyByType(OfficeArtProperties, typeof(DrawingGeometryTextSize)) as DrawingGeometryTextSize;
			if (textSize != null) {
				// The cast to int drops any fractional part of the stored value.
				int size = (int)textSize.Value;
				// A size of exactly 1 switches AutoSize on, yet FontSize is still set to 1; any
				// other value leaves AutoSize false.
				watermark.TextProperties.AutoSize = size == 1;
				watermark.TextProperties.FontSize = size;
			}
			BinaryDrawingImportHelper.SetupShapeProtectionProperties(watermark.DrawingLocks, OfficeArtProperties);
		}
		#endregion
		#region Overrides of DocObjectBase
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
		#endregion
	}
	#endregion
}
