/*
 * Turns a finished RTF shape group into document content when its state is popped. Under a
 * compatibility flag, groups not marked as shapes become inline pictures built from their picture
 * data. All other groups become a drawing object run, gated by whether the document allows inline
 * shapes or floating objects. The collected shape properties then style that run.
 */
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Native;

namespace CYMENEX.IxriVik.Import.Rtf
{
	#region ShapeDestination
	public class ShapeDestination : ShapeDestinationBase
	{
		#region Ctors
		public ShapeDestination(RtfImporter rtfImporter) : base(rtfImporter) {
		}
		public ShapeDestination(RtfImporter rtfImporter, RtfShapePropertiesInfo properties)
			: base(rtfImporter, properties) {
		}
		#endregion
		/// <summary>
		/// The clone gets the properties held by the destination that GetThis returns for the
		/// importer, not this instance's own.
		/// </summary>
		protected override DestinationBase CreateClone() {
			ShapeDestinationBase thisDest = ShapeDestinationBase.GetThis(this.Importer);
			return new ShapeDestination(Importer, thisDest.ShapeProperties);
		}
		public override void BeforePopRtfState() {
			base.BeforePopRtfState();
			if (RichEditControlCompatibility.LoadInlineShapePictureAsDocumentImage) {
				bool? isShape = ShapeProperties.GetNullableBoolProperty(RtfDrawingKeywords.DXInternalIsShape);
				// A missing flag counts as false, so unmarked groups take the picture path.
				if (!isShape.HasValue || !isShape.Value) {
					ProcessAsInlinePicture();
					return;
				}
			}
			ProcessAsShape();
		}
		void ProcessAsInlinePicture() {
			if (!Importer.DocumentModel.DocumentCapabilities.InlinePicturesAllowed)
				return;
			RtfImageInfo imageInfo = ShapeProperties.GetPropertyOrNull<RtfImageInfo>(RtfDrawingKeywords.PictureBinaryData);
			// Without picture data nothing is inserted, not even a paragraph.
			if (imageInfo == null)
				return;
			DestinationPieceTable.InsertImage(Importer, imageInfo);
			// Paragraph properties are reset before the new paragraph is inserted after the image.
			DestinationPieceTable.OnResetParagraphPropertiesKeyword(Importer, 0, false);
			Importer.InsertParagraphCore();
		}
		void ProcessAsShape() {
			if(IsShapeInline(ShapeProperties)) {
				if (!Importer.DocumentModel.DocumentCapabilities.InlineShapesAllowed)
					return;
			} else {
				if (!Importer.DocumentModel.DocumentCapabilities.FloatingObjectsAllowed)
					return;
			}
			IDrawingObject drawingObject = CreateDrawingObject();
			// A null object inserts nothing.
			if (drawingObject == null)
				return;
			DrawingObjectContainerRun run = InsertDrawingObjectContainerRun(drawingObject);
			this.ApplyRunProperties(run);
		}
		/// <summary>
		/// Inline when none of the four position properties is set, or when PseudoInline is true.
		/// With only ShapeLeft set and no PseudoInline, the shape is floating.
		/// </summary>
		public static bool IsShapeInline(RtfShapePropertiesInfo info) {
			return !(info.GetNullableIntProperty(RtfDrawingKeywords.ShapeLeft).HasValue ||
				info.GetNullableIntProperty(RtfDrawingKeywords.ShapeTop).HasValue ||
				info.GetNullableIntProperty(RtfDrawingKeywords.ShapeRight).HasValue ||
				info.GetNullableIntProperty(RtfDrawingKeywords.ShapeBottom).HasValue) ||
				info.GetNullableBoolProperty(RtfDrawingKeywords.PseudoInline).GetValueOrDefault(false);
		}
		DrawingObjectContainerRun InsertDrawingObjectContainerRun(IDrawingObject drawingObject) {
			// Embedded objects get their own run type; other objects get a generic run with the
			// object attached.
			EmbeddedObject embeddedObject = drawingObject as EmbeddedObject;
			if (embeddedObject != null)
				return RtfShapeImportHelper.InsertEmbeddedObjectRun(Importer, embeddedObject);
			else {
				DrawingObjectRun result = RtfShapeImportHelper.InsertDrawingObjectRun(this.Importer);
				result.SetDrawingObject(drawingObject);
				return result;
			}
		}
		void ApplyRunProperties(DrawingObjectContainerRun run) {
			RtfShapeImportHelper helper = new RtfShapeImportHelper(Importer, ShapeProperties);
			helper.ApplyDrawingObjectRunProperties(run);
		}
	}
	#endregion
}
