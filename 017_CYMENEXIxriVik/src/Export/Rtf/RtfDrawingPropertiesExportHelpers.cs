/*
 * Writes shape properties, child-shape properties, watermark text properties and text body
 * properties as RTF shape properties through a shared RtfBuilder.
 * RtfShapePropertiesExportHelper.Export runs a fixed sequence: shape type, black-and-white mode,
 * custom geometry, effects, adjust values, transform, fill, then outline. It hands geometry,
 * effects, transform, fill and outline to separate helpers, created per call over the same
 * PieceTable and builder. An optional ShapeStyle supplies fallback fill and line colors to those
 * helpers. The child variant first writes relative position properties, and uses two virtual hooks
 * to substitute the original transform and a child transform helper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using CYMENEX.Office.Domain.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Export.Binary;
using CYMENEX.Office.Export.Rtf;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfShapePropertiesExportHelper : RtfShapeExportHelperBase<ShapeProperties> {
		/// <summary>
		/// May be null. When present, its FillColor and LineColor go to the fill and outline
		/// helpers as fallback colors, and the style itself goes to the binary fill property
		/// builder.
		/// </summary>
		readonly ShapeStyle shapeStyle;
		/// <summary>
		/// When set, it replaces the preset lookup for the written shape type. It also sets the
		/// flag passed to the custom geometry helper when it equals 100.
		/// </summary>
		readonly int? predefinedTypeCode;
		public RtfShapePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, int predefinedTypeCode)
			: this(pieceTable, rtfBuilder, null, predefinedTypeCode) {
		}
		public RtfShapePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, ShapeStyle shapeStyle, int? predefinedTypeCode)
			: base(pieceTable, rtfBuilder) {
			this.shapeStyle = shapeStyle;
			this.predefinedTypeCode = predefinedTypeCode;
		}
		/// <summary>
		/// Properties are written in this order; the child subclass adds its relative position
		/// before all of them.
		/// </summary>
		public override void Export(ShapeProperties shapeProperties) {
			WriteShapeType(shapeProperties.ShapeType);
			WriteBwMode(shapeProperties.BlackAndWhiteMode);
			ProcessCustomGeometry(shapeProperties);
			ProcessEffectStyle(shapeProperties.EffectStyle);
			WriteShapeGuideList(shapeProperties);
			ProcessTransform2D(shapeProperties);
			ProcessFill(shapeProperties);
			ProcessOutline(shapeProperties.Outline);
		}
		/// <summary>
		/// The child subclass overrides both hooks. Every step below that calls
		/// GetActualTransform2D therefore sees the child's original transform instead of the stored
		/// one.
		/// </summary>
		protected virtual RtfTransform2DExportHelper CreateTransform2DExportHelper() {
			return new RtfTransform2DExportHelper(PieceTable, RtfBuilder);
		}
		protected virtual Transform2D GetActualTransform2D(ShapeProperties shapeProperties) {
			return shapeProperties.Transform2D;
		}
		/// <summary>
		/// Guide values are computed against the shape size in EMU, rounded up from model units.
		/// The array then goes to AdjustValuesConverterToBinaryFormat.Convert together with the
		/// shape type, and afterwards every slot holding a value is written.
		/// </summary>
		void WriteShapeGuideList(ShapeProperties shapeProperties) {
			ModelShapeCustomGeometry geometry = shapeProperties.GetShapeGeometry();
			Transform2D transform = GetActualTransform2D(shapeProperties);
			int contentWidthEmu = UnitConverter.CeilingModelUnitsToEmu(transform.Cx);
			int contentHeightEmu = UnitConverter.CeilingModelUnitsToEmu(transform.Cy);
			ShapeGuideCalculator calculator = new ShapeGuideCalculator(geometry, contentWidthEmu, contentHeightEmu, shapeProperties.PresetAdjustList); 
			int?[] rtfAdjustValues = GetAdjustValues(geometry, calculator);
			AdjustValuesConverterToBinaryFormat.Convert(contentWidthEmu, contentHeightEmu, shapeProperties.ShapeType, rtfAdjustValues);
			// Slot 0 uses the plain AdjustValue keyword. Slot i otherwise formats its keyword with
			// i + 1, so slot 1 is written under the name built from 2.
			if (rtfAdjustValues[0].HasValue)
				this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.AdjustValue, rtfAdjustValues[0].Value);
			for (int i = 1; i < rtfAdjustValues.Length; i++)
				if (rtfAdjustValues[i].HasValue)
					this.RtfBuilder.WriteShapeIntegerProperty(string.Format(RtfDrawingKeywords.AdjustFormatStringValue, i + 1), rtfAdjustValues[i].Value);
		}
		/// <summary>
		/// Fills one slot per adjust guide, in guide order, with the calculator's value rounded by
		/// Math.Round, which rounds ties to even (2.5 becomes 2). Slots past the guide count stay
		/// null and are skipped when writing.
		/// </summary>
		int?[] GetAdjustValues(ModelShapeCustomGeometry geometry, ShapeGuideCalculator calculator) {
			int?[] values = new int?[8];
			ModelShapeGuideList adjustValues = geometry.AdjustValues;
			for (int i = 0; i < adjustValues.Count; i++) {
				ModelShapeGuide adjustValue = adjustValues[i];
				values[i] = (int)Math.Round(calculator.GetGuideValue(adjustValue.Name));
			}
			return values;
		}
		void ProcessTransform2D(ShapeProperties shapeProperties) {
			RtfTransform2DExportHelper transformHelper = CreateTransform2DExportHelper();
			transformHelper.Export(GetActualTransform2D(shapeProperties));
		}
		/// <summary>
		/// Width and height come from the actual transform, so child shapes pass their original
		/// size to the geometry helper.
		/// </summary>
		void ProcessCustomGeometry(ShapeProperties shapeProperties) {
			Transform2D transform = GetActualTransform2D(shapeProperties);
			RtfCustomGeometryExportHelper helper = new RtfCustomGeometryExportHelper(PieceTable, RtfBuilder, transform.Cx, transform.Cy, predefinedTypeCode == 100);
			helper.Export(shapeProperties);
		}
		void ProcessEffectStyle(DrawingEffectStyle effectStyle) {
			RtfEffectStyleExportHelper helper = new RtfEffectStyleExportHelper(PieceTable, RtfBuilder);
			helper.Export(effectStyle);
		}
		/// <summary>
		/// The ?? operator prefers predefinedTypeCode. The preset is mapped through
		/// BinaryDrawingExportHelper only when that code is null.
		/// </summary>
		void WriteShapeType(ShapePreset shapePreset) {
			int shapeType = predefinedTypeCode??BinaryDrawingExportHelper.GetShapeType(shapePreset);
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.ShapeType, shapeType);
		}
		/// <summary>
		/// None writes nothing. Other modes map through GetRtfBlackWhiteMode, which falls back to
		/// Automatic for unlisted values.
		/// </summary>
		void WriteBwMode(OpenXmlBlackWhiteMode openXmlBlackWhiteMode) {
			if (openXmlBlackWhiteMode == OpenXmlBlackWhiteMode.None)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.BWMode, (int)GetRtfBlackWhiteMode(openXmlBlackWhiteMode));
		}
		RtfBWMode GetRtfBlackWhiteMode(OpenXmlBlackWhiteMode rtfBWMode) {
			switch (rtfBWMode) {
				case OpenXmlBlackWhiteMode.Automatic: return RtfBWMode.Automatic;
				case OpenXmlBlackWhiteMode.Black: return RtfBWMode.Black;
				case OpenXmlBlackWhiteMode.BlackTextLine: return RtfBWMode.BlackTextLine;
				case OpenXmlBlackWhiteMode.Color: return RtfBWMode.Color;
				case OpenXmlBlackWhiteMode.DoNotShow: return RtfBWMode.DoNotShow;
				case OpenXmlBlackWhiteMode.GrayOutline: return RtfBWMode.GrayOutline;
				case OpenXmlBlackWhiteMode.Grayscale: return RtfBWMode.Grayscale;
				case OpenXmlBlackWhiteMode.HighContrast: return RtfBWMode.HighContrast;
				case OpenXmlBlackWhiteMode.InverseGray: return RtfBWMode.InverseGray;
				case OpenXmlBlackWhiteMode.LightGrayscale: return RtfBWMode.LightGrayscale;
				case OpenXmlBlackWhiteMode.White: return RtfBWMode.White;
				default:
					return RtfBWMode.Automatic;
			}
		}
		/// <summary>
		/// Binary fill properties are built first and passed to the fill helper along with the
		/// style's fill color, or null without a style. The wrap size reads
		/// shapeProperties.Transform2D directly rather than GetActualTransform2D, so the child
		/// override does not change it.
		/// </summary>
		void ProcessFill(ShapeProperties shapeProperties) {
			List<IOfficeDrawingProperty> predefinedProperties = new List<IOfficeDrawingProperty>();
			BinaryDrawingExportHelper.CreateFillProperties(shapeProperties.Fill, shapeProperties.ShapeType, shapeStyle, predefinedProperties, null);
			SizeF wrapSize = new SizeF(shapeProperties.Transform2D.Cx, shapeProperties.Transform2D.Cy);
			RtfDrawingFillExportHelper helper = new RtfDrawingFillExportHelper(PieceTable, RtfBuilder, wrapSize, predefinedProperties, shapeStyle?.FillColor);
			helper.Export(shapeProperties.Fill);
		}
		/// <summary>
		/// The style's line color, or null without a style, becomes the outline helper's fallback
		/// color.
		/// </summary>
		void ProcessOutline(Outline outline) {
			RtfDrawingOutlineExportHelper helper = new RtfDrawingOutlineExportHelper(PieceTable, RtfBuilder, shapeStyle?.LineColor);
			helper.Export(outline);
		}
	}
	public class RtfChildShapePropertiesExportHelper : RtfShapePropertiesExportHelper {
		public RtfChildShapePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, int predefinedTypeCode)
			: base(pieceTable, rtfBuilder, predefinedTypeCode) {
		}
		public RtfChildShapePropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, ShapeStyle shapeStyle, int? predefinedTypeCode)
			: base(pieceTable, rtfBuilder, shapeStyle, predefinedTypeCode) {
		}
		/// <summary>
		/// Relative position is written ahead of every property the base class writes.
		/// </summary>
		public override void Export(ShapeProperties shapeProperties) {
			WriteRelPosition(shapeProperties);
			base.Export(shapeProperties);
		}
		protected override RtfTransform2DExportHelper CreateTransform2DExportHelper() {
			return new RtfChildDrawingObjectTransform2DExportHelper(PieceTable, RtfBuilder);
		}
		protected override Transform2D GetActualTransform2D(ShapeProperties shapeProperties) {
			return IxriVik.Internal.BinaryDrawingObjectExportHelper.GetOriginalTransform(shapeProperties.Transform2D);
		}
		/// <summary>
		/// Each edge comes from the original transform: right is OffsetX + Cx and bottom is OffsetY
		/// + Cy. For example, OffsetX 100 and Cx 50 give a right edge of 150 model units, which is
		/// then converted to EMU.
		/// </summary>
		void WriteRelPosition(ShapeProperties shapeProperties) {
			Transform2D transform = GetActualTransform2D(shapeProperties);
			WritePositionCore(RtfDrawingKeywords.RelLeft, transform.OffsetX);
			WritePositionCore(RtfDrawingKeywords.RelTop, transform.OffsetY);
			WritePositionCore(RtfDrawingKeywords.RelRight, transform.OffsetX + transform.Cx);
			WritePositionCore(RtfDrawingKeywords.RelBottom, transform.OffsetY + transform.Cy);
		}
		void WritePositionCore(string keyword, float value) {
			this.RtfBuilder.WriteShapeIntegerProperty(keyword, UnitConverter.ModelUnitsToEmuF(value));
		}
	}
	public class RtfTextPropertiesExportHelper : RtfDrawingFillExportHelperBase<WatermarkTextProperties> {
		public RtfTextPropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// Text is written first and the text-path flag last. The flag is written even when there
		/// is no text.
		/// </summary>
		public override void Export(WatermarkTextProperties textProperties) {
			ProcessText(textProperties);
			ProcessFontSize(textProperties);
			ProcessFontName(textProperties);
			ProcessTextpathOn();
		}
		void ProcessFontName(WatermarkTextProperties textProperties) {
			string fontName = textProperties.FontName;
			if(!string.IsNullOrEmpty(fontName))
				RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.GTextFont, fontName);
		}
		/// <summary>
		/// Null or empty text writes nothing. The property is built as an explicit group so the
		/// value can go through WriteTextDirect. The finally block closes the group even if writing
		/// throws, which keeps open and close groups paired.
		/// </summary>
		void ProcessText(WatermarkTextProperties textProperties) {
			string text = textProperties.Text;
			if (string.IsNullOrEmpty(text))
				return;
			RtfBuilder.OpenGroup();
			try {
				this.RtfBuilder.WriteCommand(RtfExportSR.ShapeProperty);
				this.RtfBuilder.WriteShapePropertyName(RtfDrawingKeywords.GTextUNICODE);
				this.RtfBuilder.WriteShapePropertyValue(() => this.RtfBuilder.WriteTextDirect(text, true));
			}
			finally {
				this.RtfBuilder.CloseGroup();
			}
		}
		void ProcessTextpathOn() {
			this.RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.FGText, true);
		}
		/// <summary>
		/// With AutoSize the written size is 1 × denominator whatever FontSize holds; otherwise it
		/// is FontSize × denominator.
		/// </summary>
		void ProcessFontSize(WatermarkTextProperties textProperties) {
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.GTextSize, (textProperties.AutoSize ? 1 : textProperties.FontSize) * denominator);
		}
	}
	public class RtfTextBodyPropertiesExportHelper : RtfShapeExportHelperBase<DrawingTextBodyProperties> {
		public RtfTextBodyPropertiesExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// Each writer below compares against its own baseline and writes only when the value
		/// differs. Export itself writes nothing unconditionally.
		/// </summary>
		public override void Export(DrawingTextBodyProperties bodyProperties) {
			WriteAnchorText(bodyProperties);
			WriteAutoFit(bodyProperties.AutoFit);
			WriteInset(bodyProperties.Inset);
			WriteWrapText(bodyProperties.TextWrapping);
			WriteTextFlow(bodyProperties.VerticalText);
		}
		/// <summary>
		/// Top without centering is omitted. An unlisted anchoring type also maps to Top, so it
		/// writes nothing as well.
		/// </summary>
		void WriteAnchorText(DrawingTextBodyProperties bodyProperties) {
			RtfAnchorTextType anchorText = GetAnchorText(bodyProperties.Anchor, bodyProperties.AnchorCenter);
			if (anchorText == RtfAnchorTextType.Top)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.AnchorText, (int)anchorText);
		}
		/// <summary>
		/// Horizontal text is omitted. An unlisted vertical type maps to HorizontalNonASCIIFont,
		/// which is not the skipped value and so is written.
		/// </summary>
		void WriteTextFlow(CYMENEX.Office.DrawingML.DrawingTextVerticalTextType verticalTextType) {
			RtfTextFlowType textFlow = GetTextFlowType(verticalTextType);
			if (textFlow == RtfTextFlowType.HorizontalASCIIFont)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.TxflTextFlow, (int)textFlow);
		}
		/// <summary>
		/// Only the Shape auto-fit type writes the fit-shape-to-text flag. Other types write
		/// nothing.
		/// </summary>
		void WriteAutoFit(CYMENEX.Office.DrawingML.IDrawingTextAutoFit autoFit) {
			if (autoFit.Type == CYMENEX.Office.DrawingML.DrawingTextAutoFitType.Shape)
				this.RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.FitShapeToText, true);
		}
		/// <summary>
		/// Only the None wrapping type writes the fixed value 2. Other wrapping types write
		/// nothing.
		/// </summary>
		void WriteWrapText(CYMENEX.Office.DrawingML.DrawingTextWrappingType wrappingType) {
			if (wrappingType == CYMENEX.Office.DrawingML.DrawingTextWrappingType.None)
				this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.WrapText, 2);
		}
		/// <summary>
		/// Each side is written only when it differs from 144 model units (left and right) or 72
		/// (top and bottom). The comparison is exact on floats, so a value that is close but not
		/// equal is still written.
		/// </summary>
		void WriteInset(DrawingTextInset inset) {
			if (inset.Left != 144f)
				this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.TextLeft, UnitConverter.ModelUnitsToEmuF(inset.Left));
			if (inset.Top != 72f)
				this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.TextTop, UnitConverter.ModelUnitsToEmuF(inset.Top));
			if (inset.Right != 144f)
				this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.TextRight, UnitConverter.ModelUnitsToEmuF(inset.Right));
			if (inset.Bottom != 72f)
				this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.TextBottom, UnitConverter.ModelUnitsToEmuF(inset.Bottom));
		}
		RtfTextFlowType GetTextFlowType(CYMENEX.Office.DrawingML.DrawingTextVerticalTextType verticalTextType) {
			switch (verticalTextType) {
				case CYMENEX.Office.DrawingML.DrawingTextVerticalTextType.EastAsianVertical:
					return RtfTextFlowType.TopToBottomASCIIFont;
				case CYMENEX.Office.DrawingML.DrawingTextVerticalTextType.Horizontal:
					return RtfTextFlowType.HorizontalASCIIFont;
				case CYMENEX.Office.DrawingML.DrawingTextVerticalTextType.MongolianVertical:
					return RtfTextFlowType.VerticalNonASCII;
				case CYMENEX.Office.DrawingML.DrawingTextVerticalTextType.Vertical:
					return RtfTextFlowType.TopToBottomNonASCIIFont;
				case CYMENEX.Office.DrawingML.DrawingTextVerticalTextType.Vertical270:
					return RtfTextFlowType.BottomToTopNonASCIIFont;
				default:
					return RtfTextFlowType.HorizontalNonASCIIFont;
			}
		}
		/// <summary>
		/// anchorCenter selects the centered variant for each of the three listed anchoring types.
		/// </summary>
		RtfAnchorTextType GetAnchorText(CYMENEX.Office.DrawingML.DrawingTextAnchoringType textAnchoringType, bool anchorCenter) {
			switch (textAnchoringType) {
				case CYMENEX.Office.DrawingML.DrawingTextAnchoringType.Bottom:
					return anchorCenter ? RtfAnchorTextType.BottomCenter : RtfAnchorTextType.Bottom;
				case CYMENEX.Office.DrawingML.DrawingTextAnchoringType.Center:
					return anchorCenter ? RtfAnchorTextType.MiddleCenter : RtfAnchorTextType.Middle;
				case CYMENEX.Office.DrawingML.DrawingTextAnchoringType.Top:
					return anchorCenter ? RtfAnchorTextType.TopCenter : RtfAnchorTextType.Top;
				default:
					return RtfAnchorTextType.Top;
			}
		}
	}
}
