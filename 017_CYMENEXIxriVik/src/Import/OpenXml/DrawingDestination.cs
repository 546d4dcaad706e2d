/*
 * Turns a drawing element into document content at the importer's current position. The "inline"
 * and "anchor" handlers share one DrawingObjectRunImportInfo, mark it inline or floating, and pass
 * it to location destinations that collect the drawing object and its properties. When the element
 * closes, the collected object becomes one of two things. It is appended as a plain image when the
 * compatibility setting asks for that and the object is an inline picture. Otherwise it is
 * inserted as a drawing-object run. Document capability options can suppress inline shapes,
 * floating objects or inline pictures; inline shapes and inline pictures leave a single space in
 * their place.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingDestination
	public class DrawingDestination : ElementDestination {
		readonly DrawingObjectRunImportInfo drawingObjectImportInfo; 
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("inline", OnInline);
			table.Add("anchor", OnAnchor);
			return table;
		}
		public DrawingDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// One import info per drawing element, bound to the importer's piece table and filled
			// in by the child destinations.
			drawingObjectImportInfo = new DrawingObjectRunImportInfo(importer.PieceTable);
		}
		protected internal override ElementHandlerTable ElementHandlerTable {
			get { return handlerTable; }
		}
		protected DrawingObjectRunImportInfo DrawingObjectImportInfo { get { return this.drawingObjectImportInfo; } }
		static DrawingDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingDestination)importer.PeekDestination();
		}
		static Destination OnInline(WordProcessingMLBaseImporter importer, XmlReader reader) {
			DocumentCapabilitiesOptions options = importer.DocumentModel.DocumentCapabilities;
			// When inline shapes are disallowed, a space is inserted as a placeholder at the
			// current position and the whole subtree is skipped through EmptyDestination.
			if (!options.InlineShapesAllowed) {
				importer.PieceTable.InsertTextCore(importer.Position, " ");
				return new EmptyDestination(importer);
			}
			DrawingObjectRunImportInfo importInfo = GetThis(importer).DrawingObjectImportInfo;
			importInfo.IsInline = true;
			return new DrawingInlineDestination(importer, importInfo);
		}
		static Destination OnAnchor(WordProcessingMLBaseImporter importer, XmlReader reader) {
			DocumentCapabilitiesOptions options = importer.DocumentModel.DocumentCapabilities;
			// Disallowed floating objects are dropped entirely: unlike the inline case, no
			// placeholder text is inserted.
			if (!options.FloatingObjectsAllowed)
				return new EmptyDestination(importer);
			DrawingObjectRunImportInfo importInfo = GetThis(importer).DrawingObjectImportInfo;
			importInfo.IsInline = false;
			return new DrawingAnchorDestination(importer, importInfo);
		}
		public override void ProcessElementClose(XmlReader reader) {
			// Nothing is inserted when the children produced no drawing object, for example when
			// the handler above returned EmptyDestination.
			if (drawingObjectImportInfo.DrawingObject == null)
				return;
			if(this.ShouldProcessAsInlinePicture())
				ProcessAsInlinePicture();
			else 
				ProcessAsShape();
		}
		/// <summary>
		/// All three conditions must hold: the compatibility flag is on, the object is a Picture,
		/// and it came from an "inline" element. Anything else becomes a shape run.
		/// </summary>
		bool ShouldProcessAsInlinePicture()
		{
			if (!RichEditControlCompatibility.LoadInlineShapePictureAsDocumentImage) return false;
			if (this.drawingObjectImportInfo.DrawingObject.Type != DrawingObjectType.Picture) return false;
			if (!this.drawingObjectImportInfo.IsInline) return false;
			return true;
		}
		void ProcessAsInlinePicture()
		{
			// ShouldProcessAsInlinePicture already checked the Picture type, so this cast matches
			// it. A picture without an image inserts nothing.
			ModelPicture picture = (ModelPicture)drawingObjectImportInfo.DrawingObject;
			OfficeImage image = picture.Image;
			if (image == null)
				return;
			if (!Importer.DocumentModel.DocumentCapabilities.InlinePicturesAllowed) {
				Importer.PieceTable.InsertTextCore(Importer.Position, " ");
			}
			else {
				// Takes the image's size in model units and applies the blip's source-rectangle
				// crop to it. The cropped size is then compared with the shape's Cx/Cy extent
				// through ImageScaleCalculator, using a base of 100.
				Size imageSize = CYMENEX.Office.Utils.Internal.InternalOfficeImageHelper.CalculateImageSizeInModelUnits(image,
					Importer.DocumentModel.UnitConverter);
				Size expectedSize = new Size((int)picture.ShapeProperties.Transform2D.Cx, (int)picture.ShapeProperties.Transform2D.Cy);
				Office.Model.RectangleOffset offset = picture.BlipFill.SourceRectangle;
				RelativeRect relativeRect = new RelativeRect(offset.LeftOffset, offset.TopOffset, offset.RightOffset, offset.BottomOffset);
				Size actualSize = relativeRect.GetActualRect(imageSize).Size;
				SizeF originalScale = ImageScaleCalculator.GetScale(expectedSize, actualSize, 100);
				// Only a solid shape fill supplies a background colour; every other fill type
				// yields Color.Empty.
				Color backColor = picture.ShapeProperties.Fill.FillType == DrawingFillType.Solid ? 
					((DrawingSolidFill)picture.ShapeProperties.Fill).Color.FinalColor : Color.Empty;
				// The start position and the old document end are captured before appending, so
				// the hyperlink range and the position shift below can be measured from them.
				DocumentLogPosition start = Importer.Position.LogPosition;
				DocumentLogPosition end = PieceTable.DocumentEndLogPosition;
				PieceTable.AppendImage(Importer.Position, image, expectedSize, backColor, false, relativeRect);
				if( drawingObjectImportInfo.DrawingProperties.ClickHyperlink != null) {
					int lengthOfParagraphMark = 1;
					// The hyperlink field spans one position beginning at start, where the image
					// was appended. It is then registered with the enclosing field, when there is
					// one, so that nesting is kept.
					PieceTable.CreateHyperlink(start, lengthOfParagraphMark, drawingObjectImportInfo.DrawingProperties.ClickHyperlink.Info);
					Field field = PieceTable.Fields.Last;
					if(Importer.FieldInfoStack.Count > 0)
						Importer.FieldInfoStack.Peek().RegisterNestedField(field);
					// Moves the import position past the new content. For example, if the document
					// end was 50 before and is 58 after, the position advances by 58 - 50 - 1 = 7.
					Importer.Position.LogPosition += PieceTable.DocumentEndLogPosition - end - lengthOfParagraphMark;
				}
			}
		}
		void ProcessAsShape() {
			IDrawingObject drawingObject = drawingObjectImportInfo.DrawingObject;
			// An empty run is inserted first. The wrap, object, container, drawing and frame
			// properties and the inline flag are then copied onto it from the import info.
			DrawingObjectRun drawingRun = PieceTable.InsertDrawingObjectRunCore(Importer.Position);
			drawingRun.TextWrap = drawingObjectImportInfo.TextWrap;
			drawingRun.SetDrawingObject(drawingObjectImportInfo.DrawingObject);
			drawingRun.ContainerProperties.CopyFrom(drawingObjectImportInfo.ContainerProperties);
			drawingRun.DrawingObjectProperties.CopyFrom(drawingObjectImportInfo.DrawingProperties);
			drawingRun.GraphicFrameProperties.CopyFrom(drawingObjectImportInfo.GraphicFrameProperties);
			drawingRun.SetInline(drawingObjectImportInfo.IsInline);
			// When HoldId returns false for the drawing's Id, the run is recorded in the
			// importer's duplicated-ID list.
			if (!DocumentModel.DrawingObjectIdManager.HoldId(drawingObjectImportInfo.DrawingProperties.Id))
				Importer.DrawingObjectRunsWithDuplicatedId.Add(drawingRun);
		}
	}
	#endregion
}
