/*
 * Draws a watermark's text as a prebuilt bitmap placed by TextTransform. CreateImage, passed to
 * the base as the image factory, works out the font size and builds the text outline. It pads the
 * outline by the body insets, warps it when a preset warp applies, and fills it with the shape's
 * brush and pen. Hit testing always reports a miss, and the real bounds are the layout bounds
 * mapped through TextTransform.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Services;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Services;
using CYMENEX.Office;
using CYMENEX.Office.Layout;
using CYMENEX.Data.Utils;
using CYMENEX.IxriVik.Unicode.TextAnalyzer;

namespace CYMENEX.IxriVik.Painters {
	#region RichEditWatermarkTextPathInfo
	public partial class RichEditWatermarkTextPathInfo : DrawingPathInfo {
		#region Properties

		/// <summary>
		/// The factory captures the constructor's shapeTransform, which CreateImage hands to
		/// GetBrush as its transform.
		/// </summary>
		public RichEditWatermarkTextPathInfo(Rectangle boundsInLayoutUnits, ModelWatermark modelWatermark, DXMatrix shapeTransform) :
			base(PlatformShapeRenderDependencies.Instance.Path.CreatePath(CrossPlatformFillMode.Winding), () => CreateImage(modelWatermark, shapeTransform), boundsInLayoutUnits) {
			BoundsInLayoutUnits = boundsInLayoutUnits;
		}

		public DXMatrix TextTransform { get; set; }

		public override void Draw(IDXGraphics graphics, IPlatformStroke penInfo, DXMatrix shapeTransform) {
			// Without Print nothing is drawn, and the shapeTransform argument is ignored in favour
			// of TextTransform.
			if (Print == null)
				return;

			DrawCore(graphics, penInfo, TextTransform);
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (TextTransform != null) {
				TextTransform = null;
			}
		}

		public override bool AllowHitTest { get { return false; } }
		public override bool HitTest(Point logicalPoint, Pen pen, Matrix invertedShapeTransform) {
			return false;
		}

		private static DXImage CreateImage(ModelWatermark watermark, DXMatrix textTransform) {
			// The choice of outline builder follows the drawing backend, while warping further
			// down checks PlatformHelpers.IsWindows instead.
			var isWindows = DXDrawingEngine.CurrentBackend == DXDrawingBackend.Gdi;

			DocumentModel documentModel = watermark.PieceTable.DocumentModel;
			WatermarkTextProperties textProperties = watermark.TextProperties;
			// With AutoSize, the adjuster's size is written back into the watermark's own text
			// properties, so it stays on the model.
			if (textProperties.AutoSize)
			{
				WatermarkTextBoundsAdjuster adjuster = new WatermarkTextBoundsAdjuster(watermark);
				textProperties.FontSize = adjuster.FontSize;
			}
			// The stored size is doubled before the font cache lookup, for example 36 becomes 72.
			// emSize is then taken from the cached font's SizeInPoints.
			int fontSize = textProperties.FontSize * 2;
			int fontIndex = documentModel.FontCache.CalcNormalFontIndex(textProperties.FontName, fontSize, false, false, false, false, 0);
			FontInfo fontInfo = documentModel.FontCache[fontIndex];
			float emSize = documentModel.LayoutUnitConverter.PointsToLayoutUnitsF(fontInfo.SizeInPoints);			
			var documentLayoutUnitConverter = documentModel.LayoutUnitConverter;

			var rawPath = isWindows ? (IPlatformPath)new GdiPlusPath(CreateTextDXGraphPath(textProperties.Text, emSize,fontInfo, documentModel))
				: CreateTextGraphPath(textProperties.Text, emSize, fontInfo, documentModel);
			var path = rawPath;

			var unitConverter = documentModel.ToDocumentLayoutUnitConverter;
			var left = unitConverter.ToLayoutUnits(watermark.BodyProperties.Inset.Left);
			var right = unitConverter.ToLayoutUnits(watermark.BodyProperties.Inset.Right);
			var top = unitConverter.ToLayoutUnits(watermark.BodyProperties.Inset.Top);
			var bottom = unitConverter.ToLayoutUnits(watermark.BodyProperties.Inset.Bottom);

			// Height comes from the font's AscentAndFree rather than the outline. For example, an
			// outline 500 wide with insets of 10 on every side and an ascent of 80 gives 520 by
			// 100.
			var targetSize = new SizeF(path.GetBoundsF().Size.Width + left + right, fontInfo.AscentAndFree + top + bottom);
			var warpGeometry = GetWarpGeometry(watermark.BodyProperties, targetSize, documentModel);
			// A warped path is mapped into a rectangle at the origin with the padded size.
			if (warpGeometry != null && PlatformHelpers.IsWindows)
			{
				var transformer = new GraphicsWarpTransformer(documentModel, warpGeometry);

				path = transformer.TransformGraphics(path, new RectangleF(PointF.Empty, targetSize), 0);
			}

			// The same list is passed to both GetBrush and GetPenInfo.
			var pens = new System.Collections.Generic.List<IPlatformPath>();
			var brush = PlatformShapeRenderDependencies.Instance.Paint.GetBrush(watermark.ShapeProperties, watermark.ShapeStyle, pens, textTransform, 1f);
			var penInfo = PlatformShapeRenderDependencies.Instance.Paint.GetPenInfo(watermark.ShapeProperties, watermark.ShapeStyle, pens);

			var resultBitmap = ShapeRenderHelper.CreateBitmap(targetSize.ToSize(), documentLayoutUnitConverter);

			using (var render = new Office.Drawing.TextRunPathInfo(path, brush, penInfo))
			using (var graphics = resultBitmap.PrepareGraphicsFromImage(documentLayoutUnitConverter.GraphicsPageUnit, documentLayoutUnitConverter.GraphicsPageScale))
			{
				//translate transform to start from zero.
				if (warpGeometry != null)
				{
					var innerBounds = path.GetBoundsF();
					graphics.TranslateTransform(-innerBounds.X + left, -innerBounds.Y + top);
				}
				graphics.TextRenderingHint = DXTextRenderingHint.AntiAliasGridFit;
				if (!render.SkipDrawing)
					render.Draw(graphics, null, null);
			}

			return resultBitmap;
		}

		static DXGraphicsPath CreateTextDXGraphPath(string text, float emSize, FontInfo fontInfo, DocumentModel documentModel)
		{ 
			DXGraphicsPath path = new DXGraphicsPath(DXFillMode.Winding);

			// Create a string format
			float x = 0;
			DXFont font = new DXFont(fontInfo.DXFont, emSize);
			var format = DXStringFormat.CreateGenericDefault();

			// Text that may hold right-to-left characters is added whole in one AddString call
			// instead of glyph by glyph.
			if (text.PotentiallyHasRtl()) {
				path.AddString(text, font, new PointF(x, 0), format);
				return path;
			}


			// Each character is drawn at the running x, which advances by that character's
			// measured width. Whitespace adds no glyph but still moves x.
			foreach (char c in text) {
				string s = c.ToString();
				if (!string.IsNullOrWhiteSpace(s)) {
					DXGraphicsPath glyph = new DXGraphicsPath(DXFillMode.Winding);
					glyph.AddString(s, font, new PointF(x, 0), format);
					//add dashes, apostrophes etc. as single glyphs, because it corresponds to Word's rendering
					if (glyph.PointCount > 0)
						path.AddPath(glyph, false);
					glyph.Dispose();
				}
				x += documentModel.FontCache.Measurer.MeasureString(s, fontInfo).Width;
			}
			return path;
		}
		static ModelShapeCustomGeometry GetWarpGeometry(DrawingTextBodyProperties bodyProperties, SizeF resultBitmapSize, DocumentModel documentModel)
		{
			// A null result means no warp is applied and no translation is made in CreateImage.
			if (bodyProperties.PresetTextWarp == DrawingPresetTextWarp.None)
				return null;
			if (bodyProperties.PresetAdjustValues.Count == 0)
				return null;

			ModelShapeCustomGeometry baseGeometry = Office.Drawing.PresetTextWarpGenerators.GetCustomGeometryByPreset(bodyProperties.PresetTextWarp);

			var unitConverter = documentModel.UnitConverter;
			var converter = documentModel.ToDocumentLayoutUnitConverter;
			// The bitmap size goes from layout units to model units to EMU before the preset
			// geometry is calculated.
			double width = unitConverter.ModelUnitsToEmuD(converter.ToModelUnits(resultBitmapSize.Width));
			double height = unitConverter.ModelUnitsToEmuD(converter.ToModelUnits(resultBitmapSize.Height));

			return GeometryCalculator.Calculate(baseGeometry, width, height, bodyProperties.PresetAdjustValues);
		}

		public override RectangleF GetRealBounds(DXMatrix transform, IPlatformStroke penInfo) {
			RectangleF resultBounds = (RectangleF)BoundsInLayoutUnits;
			// The transform argument is unused; only TextTransform widens the bounds to its
			// bounding rectangle.
			if (TextTransform != null)
				resultBounds = RectangleUtils.BoundingRectangle(resultBounds, TextTransform);
			return resultBounds;
		}

		#endregion
	}
	#endregion

}
