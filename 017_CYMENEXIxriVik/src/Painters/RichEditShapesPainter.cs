/*
 * Builds layout objects for document-model shapes, watermarks and pictures, and draws them onto a
 * GDI+ Graphics through ShapeRenderHelper. The Draw overloads return early for zero-size bounds,
 * build a layout with CreateLayout, render it and then dispose it. Shape and picture layouts first
 * call ShouldDrawShade. When it returns true, a fixed layout with a transparent fill and a black
 * outline of width 1 replaces the object's own fill and outline. Picture layouts share
 * CreateLayoutCore, which sets up geometry, paths, transform and pen, then calls a caller-supplied
 * delegate to add fill layers before effects are applied.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Painters {
	public static class RichEditShapesPainter {
		/// <summary>
		/// Used as the picture scale when callers pass none, and as the scale for the extra path
		/// infos built in AddLayer and CreateLayoutWithoutFill.
		/// </summary>
		const float defaultScaleFactor = 1f;
		public static void Draw(ModelShape shape, Graphics graphics, Rectangle bounds) {
			Draw(shape, graphics, bounds, null, null);
		}
		public static void Draw(ModelShape shape, Graphics graphics, Rectangle bounds, DrawingPathInfo textPathInfo) {
			Draw(shape, graphics, bounds, null, textPathInfo);
		}
		/// <summary>
		/// Drawing is skipped only when width and height are both zero, so a line-like shape with
		/// one zero side still gets a layout. The using block disposes the layout right after
		/// rendering, so this path keeps nothing for later use.
		/// </summary>
		public static void Draw(ModelShape shape, Graphics graphics, Rectangle bounds, DXMatrix parentTransform, DrawingPathInfo textPathInfo) {
			if (bounds.Width == 0 && bounds.Height == 0) return;
			using (ShapeLayoutInfo shapeLayoutInfo = CreateLayout(shape, bounds, parentTransform, textPathInfo))
				ShapeRenderHelper.Draw(shapeLayoutInfo, new CYMENEX.Drawing.Internal.GdiPlusGraphics(graphics));
		}
		public static void Draw(ModelShape shape, Graphics graphics, Rectangle bounds, DXMatrix parentTransform) {
			Draw(shape, graphics, bounds, parentTransform, null);
		}
		/// <summary>
		/// The layout-unit bounds are converted to model units before geometry is calculated, so
		/// the geometry follows the document's unit converter. FillShapeLayoutInfo gets false as
		/// its last argument here, while the watermark path passes true.
		/// </summary>
		public static ShapeLayoutInfo CreateLayout(ModelShapeBase shape, Rectangle bounds, DXMatrix parentTransform, DrawingPathInfo textPathInfo) {
			if (ShouldDrawShade(shape))
				return CreateHRShadeLayoutInfo(shape, bounds, parentTransform);
			else {
				DocumentModel documentModel = shape.PieceTable.DocumentModel;
				DocumentModelUnitToLayoutUnitConverter unitConverter = documentModel.ToDocumentLayoutUnitConverter;
				ModelShapeCustomGeometry geometry = shape.GetCalculatedGeometry(unitConverter.ToModelUnits(bounds.Size));
				ShapeLayoutInfo shapeLayoutInfo = ShapeLayoutInfoFactory.GetShapeLayoutInfo(shape);
				ShapeProperties shapeProperties = shape.ShapeProperties;
				ShapeStyle shapeStyle = shape.ShapeStyle;
				// The shape transform is stored before FillShapeLayoutInfo runs, so the fill step
				// can read it from the layout.
				shapeLayoutInfo.ShapeTransform = ShapeRenderHelper.CreateShapeTransform(shapeProperties, bounds, parentTransform);
				ShapeRenderHelper.FillShapeLayoutInfo(shapeLayoutInfo, shapeProperties, shapeStyle, geometry, bounds, parentTransform, textPathInfo, false);
				return shapeLayoutInfo;
			}
		}
		/// <summary>
		/// A text path is built only when the watermark text is not null or empty. Otherwise
		/// FillShapeLayoutInfo is never called, and Paths holds only what the factory returned.
		/// </summary>
		public static ShapeLayoutInfo CreateLayout(ModelWatermark watermark, Rectangle bounds, DXMatrix parentTransform) {
			DocumentModel documentModel = watermark.PieceTable.DocumentModel;
			DocumentModelUnitToLayoutUnitConverter unitConverter = documentModel.ToDocumentLayoutUnitConverter;
			ModelShapeCustomGeometry geometry = watermark.GetCalculatedGeometry(unitConverter.ToModelUnits(bounds.Size));
			ShapeLayoutInfo shapeLayoutInfo = ShapeLayoutInfoFactory.GetShapeLayoutInfo(watermark);
			ShapeProperties shapeProperties = watermark.ShapeProperties;
			ShapeStyle shapeStyle = watermark.ShapeStyle;
			shapeLayoutInfo.ShapeTransform = ShapeRenderHelper.CreateShapeTransform(shapeProperties, bounds, parentTransform);
			if (!string.IsNullOrEmpty(watermark.TextProperties.Text)) {
				RectangleF textRect = ShapeRenderHelper.CalculateTextRect(geometry.ShapeTextRectangle, bounds, documentModel);
				// Rectangle.Round rounds each coordinate separately, so a text rect of 10.4 by
				// 20.6 becomes 10 by 21.
				RichEditWatermarkTextPathInfo textPathInfo = new RichEditWatermarkTextPathInfo(Rectangle.Round(textRect), watermark, shapeLayoutInfo.ShapeTransform);
				ShapeRenderHelper.FillShapeLayoutInfo(shapeLayoutInfo, shapeProperties, shapeStyle, geometry, bounds, parentTransform, textPathInfo, true);
				// This runs after FillShapeLayoutInfo and uses rotation 0 with every flip flag
				// false, so the watermark text follows only the shape transform.
				textPathInfo.TextTransform = ShapeRenderHelper.CreateSpecificTextTransform(shapeLayoutInfo.ShapeTransform, bounds, 0, false, false, false);
			}
			// The first path in the list is marked to be skipped when drawing. The count check
			// avoids indexing an empty list, for example when there is no text and the factory
			// returned no paths.
			if (shapeLayoutInfo.Paths.Count > 0)
				shapeLayoutInfo.Paths[0].SkipDrawing = true;
			return shapeLayoutInfo;
		}
		static ShapeLayoutInfo CreateHRShadeLayoutInfo(ModelShapeBase shape, Rectangle bounds, DXMatrix parentTransform) {
			return CreateHRShadeLayoutInfoCore(shape, bounds, parentTransform, ShapeLayoutInfoFactory.GetShapeLayoutInfo(shape), shape.ShapeProperties);
		}
		static ShapeLayoutInfo CreateHRShadeLayoutInfo(ModelPicture picture, Rectangle bounds, DXMatrix parentTransform) {
			return CreateHRShadeLayoutInfoCore(picture, bounds, parentTransform, ShapeLayoutInfoFactory.GetShapeLayoutInfo(picture), picture.ShapeProperties);
		}
		/// <summary>
		/// Both HR shade overloads use this core, so shapes and pictures in a horizontal rule
		/// render the same way. It uses only graphicsPaths[0], so CalculateGraphicsPaths must
		/// return at least one path. The object's own fill, outline and style are ignored.
		/// </summary>
		static ShapeLayoutInfo CreateHRShadeLayoutInfoCore(VisualDrawingObject drawingObject, Rectangle bounds, DXMatrix parentTransform, ShapeLayoutInfo hrLayoutInfo, ShapeProperties shapeProperties) {
			DocumentModel documentModel = drawingObject.PieceTable.DocumentModel;
			DocumentModelUnitToLayoutUnitConverter unitConverter = documentModel.ToDocumentLayoutUnitConverter;
			ModelShapeCustomGeometry geometry = drawingObject.GetCalculatedGeometry(unitConverter.ToModelUnits(bounds.Size));
			// The outline width passed to path calculation is one EMU, converted first to model
			// units and then to layout units.
			float shapeOutlineWidth = unitConverter.ToLayoutUnits(documentModel.UnitConverter.EmuToModelUnitsF(1));
			var graphicsPaths = ShapeRenderHelper.CalculateGraphicsPaths(geometry, bounds, shapeOutlineWidth);
			// The fill brush is transparent, so the visible rule comes only from the pen built
			// below.
			PathInfo pathInfo = new PathInfo(graphicsPaths[0], new BrushInfo(new DXSolidBrush(System.Drawing.Color.Transparent), false), true, 1);
			// The object's outline is replaced by a new one with a solid black fill and width 1.
			// Its pen is built with a default ShapeStyle and the Rectangle preset.
			Outline hrOutline = new Outline(documentModel);
			hrOutline.SetDrawingFillCore(DrawingSolidFill.Create(documentModel, System.Drawing.Color.Black));
			hrOutline.SetOutlineWidthCore(1);
			IPlatformStroke pen = ShapeRenderHelper.GetPenInfo(hrOutline, new ShapeStyle(documentModel), graphicsPaths, ShapePreset.Rectangle);
			hrLayoutInfo.PenInfo = pen;
			hrLayoutInfo.ShapeTransform = ShapeRenderHelper.CreateShapeTransform(shapeProperties, bounds, parentTransform);
			hrLayoutInfo.Paths.Add(pathInfo);
			return hrLayoutInfo;
		}
		/// <summary>
		/// The checks run in order. No container returns false, and a container that is not a
		/// horizontal rule returns false. A Background fill type also returns false. A transparent
		/// or empty fill color returns true whatever NoShade says. Any other color returns true
		/// only when NoShade is false, so a red fill in a rule with NoShade set returns false.
		/// </summary>
		public static bool ShouldDrawShade(IDrawingObject drawingObject) {
			IDrawingObjectContainer container = drawingObject.Container;
			if (container == null)
				return false;
			if (!container.HorizontalRule)
				return false;
			DrawingObjectPropertiesAccessor drawingObjectPropertiesAccessor = new DrawingObjectPropertiesAccessor(drawingObject);
			IDrawingFill fill = drawingObjectPropertiesAccessor.Fill;
			if (fill.FillType == DrawingFillType.Background)
				return false;
			Color clr = drawingObjectPropertiesAccessor.FillColor;
			if (DXColor.IsTransparentColor(clr) || DXColor.IsEmpty(clr))
				return true;
			return !container.NoShade;
		}
		public static ShapeLayoutInfo CreateLayout(ModelShapeBase shape, Rectangle bounds, DXMatrix parentTransform) {
			return CreateLayout(shape, bounds, parentTransform, null);
		}
		/// <summary>
		/// The flip flags are combined with XOR. A single horizontal or vertical flip gives true.
		/// Both flips together give false, because that is not a mirror image.
		/// </summary>
		internal static DXMatrix CreateSpecificTextTransform(DXMatrix shapeTransform, Rectangle bounds, Transform2D transform2D, bool backwardRotation) {
			bool flipX = transform2D.FlipH;
			bool flipY = transform2D.FlipV;
			return ShapeRenderHelper.CreateSpecificTextTransform(shapeTransform, bounds, transform2D.GetRotationAngleInDegrees(), (flipX ^ flipY), false, backwardRotation);
		}
		/// <summary>
		/// Same steps as CreateDXTransform, but through the CreateShapeTransform and
		/// CreateSpecificTextTransform helpers, with no parent transform.
		/// </summary>
		public static DXMatrix CreateTransform(Rectangle rect, Transform2D transform2D) {
			DXMatrix shapeTransform = ShapeRenderHelper.CreateShapeTransform(transform2D, rect, null);
			bool flipH = transform2D.FlipH;
			bool flipV = transform2D.FlipV;
			return ShapeRenderHelper.CreateSpecificTextTransform(shapeTransform, rect, transform2D.GetRotationAngleInDegrees(), flipH ^ flipV, false, false);
		}
		public static DXMatrix CreateDXTransform(Rectangle rect, Transform2D transform2D) {
			DXMatrix shapeTransform = ShapeRenderHelper.CreateShapeDXTransform(transform2D, rect, null);
			bool flipH = transform2D.FlipH;
			bool flipV = transform2D.FlipV;
			return ShapeRenderHelper.CreateSpecificTextDXTransform(shapeTransform, rect, transform2D.GetRotationAngleInDegrees(), flipH ^ flipV, false, false);
		}
		public static void Draw(ModelPicture picture, Graphics graphics, Rectangle bounds) {
			Draw(picture, graphics, bounds, null);
		}
		/// <summary>
		/// Same zero-size early return and dispose-after-draw pattern as the shape overload.
		/// </summary>
		public static void Draw(ModelPicture picture, Graphics graphics, Rectangle bounds, DXMatrix parentTransform) {
			if (bounds.Width == 0 && bounds.Height == 0) return;
			using (ShapeLayoutInfo shapeLayoutInfo = CreateLayout(picture, bounds, parentTransform))
				ShapeRenderHelper.Draw(shapeLayoutInfo, new CYMENEX.Drawing.Internal.GdiPlusGraphics(graphics));
		}
		public static ShapeLayoutInfo CreateLayout(ModelPicture picture, Rectangle bounds, DXMatrix parentTransform) {
			return CreateLayout(picture, bounds, parentTransform, defaultScaleFactor);
		}
		/// <summary>
		/// Adds only path infos with a null brush and no image layer. CreateLayoutCore still sets
		/// the pen and applies effects.
		/// </summary>
		public static ShapeLayoutInfo CreateLayoutWithoutFill(ModelPicture picture, Rectangle bounds) {
			return CreateLayoutCore(picture, bounds, null, defaultScaleFactor, (shapeLayoutInfo, graphicsPaths, geometry, modelPicture) => {
				shapeLayoutInfo.Paths.AddRange(ShapeRenderHelper.CalculatePathsInfo(geometry, graphicsPaths, null, true, defaultScaleFactor));
			});
		}
		public static ShapeLayoutInfo CreateLayout(ModelPicture picture, Rectangle bounds, DXMatrix parentTransform, float scaleFactor) {
			// The lambda reads properties from the captured picture; CreateLayoutCore passes that
			// same picture as modelPicture.
			return CreateLayoutCore(picture, bounds, parentTransform, scaleFactor, (shapeLayoutInfo, graphicsPaths, geometry, modelPicture) => {
				ShapeProperties properties = picture.ShapeProperties;
				AddLayer(shapeLayoutInfo, picture.BlipFill, properties.Fill, graphicsPaths, geometry, modelPicture, shapeLayoutInfo.PenInfo);
			});
		}
		/// <summary>
		/// The shade branch returns before scaleFactor, addLayers and effects are used. In the
		/// normal branch the pen and shape transform are set before addLayers, because AddLayer
		/// reads both from the layout. Effects are applied last, after all layers have been added.
		/// </summary>
		public static ShapeLayoutInfo CreateLayoutCore(ModelPicture picture, Rectangle bounds, DXMatrix parentTransform, float scaleFactor, Action<ShapeLayoutInfo, System.Collections.Generic.List<IPlatformPath>, ModelShapeCustomGeometry, ModelPicture> addLayers) {
			if (ShouldDrawShade(picture))
				return CreateHRShadeLayoutInfo(picture, bounds, parentTransform);
			else {
				DocumentModel documentModel = picture.PieceTable.DocumentModel;
				DocumentModelUnitToLayoutUnitConverter unitConverter = documentModel.ToDocumentLayoutUnitConverter;
				ModelShapeCustomGeometry geometry = picture.GetCalculatedGeometry(unitConverter.ToModelUnits(bounds.Size));
				ShapeLayoutInfo shapeLayoutInfo = ShapeLayoutInfoFactory.GetShapeLayoutInfo(picture);
				shapeLayoutInfo.ScaleFactor = scaleFactor;
				ShapeProperties shapeProperties = picture.ShapeProperties;
				float shapeOutlineWidth = unitConverter.ToLayoutUnits(documentModel.UnitConverter.EmuToModelUnitsF(1));
				var graphicsPaths = ShapeRenderHelper.CalculateGraphicsPaths(geometry, bounds, shapeOutlineWidth);
				shapeLayoutInfo.ShapeTransform = ShapeRenderHelper.CreateShapeTransform(shapeProperties, bounds, parentTransform);
				// The pen and effects use a default ShapeStyle built from the document model.
				ShapeStyle shapeStyle = new ShapeStyle(picture.ShapeProperties.DocumentModel);
				shapeLayoutInfo.PenInfo = GetPenInfo(shapeProperties, shapeStyle, graphicsPaths);
				addLayers(shapeLayoutInfo, graphicsPaths, geometry, picture);
				ShapeRenderHelper.ApplyEffects(shapeProperties, shapeStyle, shapeLayoutInfo);
				return shapeLayoutInfo;
			}
		}
		/// <summary>
		/// The brush is chosen from the shape fill. A blip fill that
		/// ShapeRenderHelper.RenderAsImage accepts becomes an ImageFillInfo; any other fill goes
		/// through the fill visitor. When the fill is not a blip fill, RenderAsImage receives null.
		/// The picture's own BlipFill feeds the metafile path, and extra geometry paths are then
		/// added with an empty brush.
		/// </summary>
		static void AddLayer(ShapeLayoutInfo shapeLayoutInfo, IDrawingFill blipFill, IDrawingFill fill, System.Collections.Generic.List<IPlatformPath> graphicsPaths, ModelShapeCustomGeometry geometry, ModelPicture picture, IPlatformStroke penInfo) {
			IPlatformFill brush;
			DrawingBlipFill blipFillImpl = fill as DrawingBlipFill;
			if (ShapeRenderHelper.RenderAsImage(blipFillImpl))
				brush = new ImageFillInfo(blipFillImpl, false);
			else
				brush = GetBrush(fill, graphicsPaths, picture.ShapeProperties.ShapeType, shapeLayoutInfo.ShapeTransform);
			DrawingBlipFill blipFillParameter = blipFill as DrawingBlipFill;
			// penInfo is cast to PenInfo, so the layout's pen must be a PenInfo or null here.
			shapeLayoutInfo.Paths.Add(ShapeRenderHelper.CreateMetafilePathInfo(blipFillParameter, brush, geometry, graphicsPaths, (PenInfo) penInfo , false));
			shapeLayoutInfo.Paths.AddRange(ShapeRenderHelper.CalculatePathsInfo(geometry, graphicsPaths, new BrushInfo(null, false), false, defaultScaleFactor));
		}
		static IPlatformStroke GetPenInfo(ShapeProperties shapeProperties, ShapeStyle shapeStyle, System.Collections.Generic.List<IPlatformPath> graphicsPaths) {
			IPlatformStroke result = ShapeRenderHelper.GetPenInfo(shapeProperties, shapeStyle, graphicsPaths);
			SetupPicturePenAlignment(result);
			return result;
		}
		/// <summary>
		/// Only a PenInfo holding a non-null Pen is changed; any other stroke is left as it is.
		/// Outset alignment puts the picture border outside the path instead of centering it on the
		/// edge.
		/// </summary>
		static void SetupPicturePenAlignment(IPlatformStroke result) {
			PenInfo penInfo = result as PenInfo;
			if (penInfo == null) return;
			var p = penInfo.Pen;
			if (p != null) p.Alignment = CYMENEX.Drawing.DXPenAlignment.Outset;
		}
		/// <summary>
		/// The visitor is given an empty color and a null argument. Its result and HasPermanentFill
		/// flag are wrapped together into the returned BrushInfo.
		/// </summary>
		static IPlatformFill GetBrush(IDrawingFill pictureFill, System.Collections.Generic.List<IPlatformPath> graphicsPaths, ShapePreset shapeType, DXMatrix shapeTransform) {
			ShapeFillRenderVisitor fillRenderVisitor = new ShapeFillRenderVisitor(shapeType, System.Drawing.Color.Empty, null, graphicsPaths, shapeTransform);
			pictureFill.Visit(fillRenderVisitor);
			return new BrushInfo(fillRenderVisitor.Result, fillRenderVisitor.HasPermanentFill);
		}
	}
}
