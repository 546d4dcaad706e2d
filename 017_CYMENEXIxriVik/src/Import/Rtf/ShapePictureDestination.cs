/*
 * Reads a shape-picture group: each nested pict group is parsed by a PictureDestination, whose
 * image info and properties are kept here. On pop, ShapePictureDestination inserts the result
 * either as an inline image or as a picture drawing run, subject to the document's capabilities.
 * OleObjectShapePictureDestination only collects the image info and properties.
 */
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Model;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region ShapePictureDestinationBase
	public abstract class ShapePictureDestinationBase : DestinationPieceTable {
		/// <summary>
		/// Holds the character-property keywords plus "pict", which opens a PictureDestination.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			AddCharacterPropertiesKeywords(result);
			result.Add("pict", OnPictKeyword);
			return result;
		}
		static void OnPictKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new PictureDestination(importer);
		}
		#region Properties
		public RtfImageInfo ImageInfo { get; set; }
		public RtfShapePropertiesInfo ShapeProperties { get; set; }
		#endregion
		public ShapePictureDestinationBase(RtfImporter importer)
			: base(importer, importer.PieceTable) {
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Each finished pict overwrites the stored values, so the last one wins; other nested
		/// destinations are ignored.
		/// </summary>
		public override void NestedGroupFinished(DestinationBase nestedDestination) {
			PictureDestination pictureDestination = nestedDestination as PictureDestination;
			if (pictureDestination == null)
				return;
			ImageInfo = pictureDestination.GetImageInfo();
			ShapeProperties = pictureDestination.Properties;
		}
	}
	#endregion
	#region OleObjectShapePictureDestination
	public class OleObjectShapePictureDestination : ShapePictureDestinationBase {
		public OleObjectShapePictureDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new OleObjectShapePictureDestination(Importer);
		}
	}
	#endregion
	#region ShapePictureDestination
	public class ShapePictureDestination : ShapePictureDestinationBase {
		public ShapePictureDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new ShapePictureDestination(Importer);
		}
		/// <summary>
		/// Nothing is inserted when no pict group was read.
		/// </summary>
		public override void BeforePopRtfState() {
			if (ShapeProperties == null)
				return;
			if (ShouldProcessAsInlinePicture())
				ProcessAsInlinePicture();
			else
				ProcessAsShape();
		}
		/// <summary>
		/// A horizontal rule always goes the shape path. Otherwise the compatibility flag forces
		/// inline, and any nonzero rotation or horizontal or vertical flip forces a shape. For
		/// example, rotation 0 with no flips is inline unless EnableNotCompatibleUIFunctionality is
		/// on.
		/// </summary>
		bool ShouldProcessAsInlinePicture() {
			bool? isHorizonString = ShapeProperties.GetNullableBoolProperty(RtfDrawingKeywords.HorizRule);
			if (isHorizonString.HasValue && isHorizonString.Value)
				return false; 
			if (RichEditControlCompatibility.LoadInlineShapePictureAsDocumentImage)
				return true;
			int? rotation = ShapeProperties.GetNullableIntProperty(RtfDrawingKeywords.Rotation);
			if (rotation.HasValue && rotation != 0) {
				return false;
			}
			if (ShapeProperties.GetNullableBoolProperty(RtfDrawingKeywords.FlipH).GetValueOrDefault())
				return false;
			if (ShapeProperties.GetNullableBoolProperty(RtfDrawingKeywords.FlipV).GetValueOrDefault())
				return false;
			if (!Importer.EnableNotCompatibleUIFunctionality)
				return true;
			return false;
		}
		void ProcessAsInlinePicture() {
			if (!Importer.DocumentModel.DocumentCapabilities.InlinePicturesAllowed)
				return;
			InsertImage(Importer, ImageInfo);
		}
		/// <summary>
		/// Requires a decoded image. It then checks the inline or floating capability that matches
		/// the shape's placement, and prepares the properties before the picture is created.
		/// </summary>
		void ProcessAsShape() {
			if (ImageInfo?.RtfImage == null)
				return;
			if (ShapeDestination.IsShapeInline(ShapeProperties)) {
				if (!Importer.DocumentModel.DocumentCapabilities.InlineShapesAllowed)
					return;
			} else {
				if (!Importer.DocumentModel.DocumentCapabilities.FloatingObjectsAllowed)
					return;
			}
			RtfShapeImportHelper.PrepareInfo(ShapeProperties, ImageInfo);
			ModelPicture modelPicture = CreateModelPicture();
			if (modelPicture != null)
				Importer.InsertDrawingObjectRun(modelPicture, ShapeProperties);
		}
		/// <summary>
		/// A chart built from the properties' blob is preferred over a plain picture.
		/// </summary>
		ModelPicture CreateModelPicture() {
			ModelChart modelChart = Importer.CreateModelChartFromMetroBlob(ShapeProperties);
			if (modelChart != null)
				return modelChart;
			else
				return CreateModelPictureCore();
		}
		ModelPicture CreateModelPictureCore() {
			ModelPicture result = new ModelPicture(PieceTable);
			RtfShapeImportHelper importHelper = new RtfShapeImportHelper(Importer, ShapeProperties);
			result.Accept(importHelper);
			ApplyCropping(result);
			return result;
		}
		/// <summary>
		/// RectangleOffset takes the source rectangle's edges in bottom, left, right, top order.
		/// </summary>
		void ApplyCropping(ModelPicture picture) {
			RelativeRect srcRect = ImageInfo.SourceRect;
			picture.BlipFill.SourceRectangle = new RectangleOffset(srcRect.Bottom, srcRect.Left, srcRect.Right, srcRect.Top);
		}
	}
	#endregion
}
