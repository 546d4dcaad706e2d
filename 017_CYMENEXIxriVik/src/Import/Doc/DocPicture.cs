/*
 * Turns an imported picture shape into a ModelPicture. PrepareDrawingObjectCore, which
 * DocOleObject also uses, assigns the blip image, sets the anchor and registers the native image
 * with the document's image cache. SetUpDrawingObject then applies shape properties, lock flags,
 * stretch mode and, when needed, a luminance effect. The image comes straight from the data
 * source's blip with no null check, so a missing blip fails during preparation.
 */
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.IxriVik.Import.Doc;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocPicture
	public class DocPicture : DocDrawingObject<ModelPicture> {
		public DocPicture(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocDrawingObjectSource source, bool isShapeField) : base(objectInfo, propertyContainer, source, isShapeField) {
		}
		/// <summary>
		/// Reads through DrawingObjectDataSource on each access; no copy is kept here.
		/// </summary>
		public OfficeImage Image { get { return DrawingObjectDataSource.Blip.Image; } }
		#region Overrides of DocDrawingObject<ModelPicture>
		public override DrawingObjectType DrawingObjectType { get { return DrawingObjectType.Picture; } }
		protected override ModelPicture PrepareDrawingObject(PieceTable pieceTable, DocContentBuilder contentBuilder) {
			ModelPicture modelPicture = new ModelPicture(pieceTable);
			return PrepareDrawingObjectCore(modelPicture);
		}
		protected ModelPicture PrepareDrawingObjectCore(ModelPicture modelPicture) {
			modelPicture.BlipFill.Blip.Image = Image;
			SetupChildAnchor(modelPicture.ShapeProperties.Transform2D);
			// Registration uses the same Image read on the line above, so the cache and the blip
			// refer to the same image.
			modelPicture.PieceTable.DocumentModel.ImageCache.RegisterImage(Image.EncapsulatedOfficeNativeImage);
			return modelPicture;
		}
		protected override void SetSourceRect(ModelPicture drawingObject, DocumentModel documentModel, RectangleOffset rect) {
			drawingObject.BlipFill.SetSourceRectangleCore(rect);
		}
		public override void SetUpDrawingObject(ModelPicture drawingObject, DocumentModel documentModel) {
			base.SetUpDrawingObject(drawingObject, documentModel);
			// The default fill state and the picture-frame flag both come from the shape type
			// code.
			SetupShapeProperties(drawingObject.ShapeProperties, documentModel, GetFilledDefaultValue(ShapeTypeCode), IsPictureFrame(ShapeTypeCode));
			BinaryDrawingImportHelper.SetupShapeProtectionProperties(drawingObject.PictureProperties.Locks, OfficeArtProperties);
			DrawingGeometryTextBooleanProperties geometryBoolean = OfficeArtProperties.GetDrawingGeometryTextBooleanProperties();
			// Stretch is on when the geometry boolean properties are absent or their UseStretch
			// flag is set, and off only when they exist with UseStretch cleared.
			drawingObject.BlipFill.Stretch = geometryBoolean == null || geometryBoolean.UseStretch;
			SetLuminanceEffect(drawingObject);
		}
		public override void RotateAndSynchronizeContainerSize(DrawingObjectContainerProperties containerProperties, ModelPicture drawingObject) {
			RotateAndSynchronizeContainerSizeCore(containerProperties, drawingObject.ShapeProperties.Transform2D);
		}
		#endregion
		void SetLuminanceEffect(ModelPicture drawingObject) {
			// A contrast of 65536 together with a brightness of 0 adds no effect; any other
			// combination adds one LuminanceEffect with both values converted to model units.
			if (OfficeArtProperties.PictureContrast == 65536 && OfficeArtProperties.PictureBrightness == 0)
				return;
			int brightness = DrawingEffectsImportHelper.BrightnessFromBinaryToModelUnits(OfficeArtProperties.PictureBrightness);
			int contrast = DrawingEffectsImportHelper.ContrastFromBinaryToModelUnits(OfficeArtProperties.PictureContrast);
			drawingObject.BlipFill.Blip.Effects.Add(new LuminanceEffect(brightness, contrast));
		}
	}
	#endregion
}
