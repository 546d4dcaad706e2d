/*
 * Converts the CSS-like style of a VML shape, read key by key with GetProperty, into document
 * model settings. It fills container properties (size, relative size, alignment, position type,
 * offsets, z-order, wrap distances, visibility), text body properties (autofit, wrapping,
 * rotation, text flow, anchoring), shape transforms and watermark fonts. Most steps leave the
 * target unchanged when their key is missing or empty. Position types and autofit are set even
 * then, falling back to defaults. Enum values are looked up in the exporter's own tables, so
 * import and export share one mapping. Lengths go through a UnitConverter into model units, and
 * ApplyExtent and ApplyOffsets are virtual so subclasses can supply geometry they have already
 * computed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using CYMENEX.Office.Compatibility;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Localization;
using CYMENEX.Office.Utils;
using CYMENEX.Printing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.Html;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.DrawingML;

namespace CYMENEX.IxriVik.Import.OpenXml {
   public class VMLStyleImportHelper {
      /// <summary>
      /// A font size of 1 marks autosize. It is returned when "font-size" is missing or does not
      /// parse, and an explicit "1pt" is also read as autosize.
      /// </summary>
      const int AutoSizeFontSize = 1;

      /// <summary>
      /// Returns without changing anything when the object has no text body properties, as reported
      /// by the accessor.
      /// </summary>
      public void ApplyStyleDrawingObjectProperties(VmlShapeStyleProperties shapeStyleProperties, IDrawingObject drawingObject) {
         DrawingObjectPropertiesAccessor accessor = new DrawingObjectPropertiesAccessor(drawingObject);
         DrawingTextBodyProperties bodyProperties = accessor.BodyProperties;
         if (bodyProperties == null)
            return;
         ApplyStyleBodyProperties(shapeStyleProperties, bodyProperties);
      }
      public void ApplyStyleDrawingObjectRunProperties(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectRun drawingObjectRun) {
         DrawingObjectContainerProperties containerProperties = drawingObjectRun.ContainerProperties;
         ApplyStyleContainerProperties(shapeStyleProperties, containerProperties);
      }
      public void ApplyStyleShapeProperties(VmlShapeStyleProperties shapeStyleProperties, ShapePropertiesBase shapeProperties) {
         // Transform taken from the style alone; the overload below passes an explicit offset and
         // size instead.
         VmlDrawingImportHelper.SetupShapeTransform(shapeProperties.Transform2D, shapeStyleProperties);
      }
      public void ApplyStyleShapeProperties(VmlShapeStyleProperties shapeStyleProperties, ShapePropertiesBase shapeProperties, PointF offset, SizeF size) {
         VmlDrawingImportHelper.SetupShapeTransform(shapeProperties.Transform2D, shapeStyleProperties, offset.X, offset.Y, size.Width, size.Height);
      }
      public void ApplyWatermarkProperties(VmlShapeStyleProperties shapeStyleProperties, WatermarkTextProperties textProperties) {
         // A missing "font-family" gives an empty name, and debug builds stop on the assert.
         textProperties.FontName = GetFontName(shapeStyleProperties);
         int fontSize = GetFontSize(shapeStyleProperties);
         textProperties.FontSize = fontSize;
         // AutoSize is true exactly when the size equals the sentinel, whether it was defaulted or
         // read from the style.
         textProperties.AutoSize = fontSize == AutoSizeFontSize;
      }
      string GetFontName(VmlShapeStyleProperties shapeStyleProperties) {
         string fontFamily = shapeStyleProperties.GetProperty("font-family");
         if (String.IsNullOrEmpty(fontFamily)) {
            Debug.Assert(false);
            return String.Empty;
         }
         // Strips surrounding double quotes only, so a quoted family name becomes its bare text;
         // inner quotes stay.
         return fontFamily.Trim('"');
      }
      int GetFontSize(VmlShapeStyleProperties shapeStyleProperties) {
         string fontSize = shapeStyleProperties.GetProperty("font-size");
         if (String.IsNullOrEmpty(fontSize)) {
            Debug.Assert(false);
            return AutoSizeFontSize;
         }
         // Removes every "pt". For example, "36pt" becomes 36, but "10.5pt" or "12px" fail
         // Int32.TryParse and fall back to the autosize value 1.
         fontSize = fontSize.Replace("pt", "");
         int value;
         if (!Int32.TryParse(fontSize, out value)) {
            Debug.Assert(false);
            return AutoSizeFontSize;
         }
         return value;
      }
      /// <summary>
      /// Width and height are read independently; a missing key leaves that dimension at 0.
      /// </summary>
      public Size GetInlinePictureSize(VmlShapeStyleProperties shapeStyleProperties, DocumentModel documentModel) {
         Size size = new Size();
         UnitConverter converter = new UnitConverter(documentModel.UnitConverter);
         string width = shapeStyleProperties.GetProperty("width");
         if (!String.IsNullOrEmpty(width))
            size.Width = converter.ToModelUnits(new DXUnit(width));
         string height = shapeStyleProperties.GetProperty("height");
         if (!String.IsNullOrEmpty(height))
            size.Height = converter.ToModelUnits(new DXUnit(height));
         return size;
      }
      /// <summary>
      /// An explicit Filled == false gives DXColor.Empty (no fill). Otherwise the shape's fill
      /// color is used, or white when FillColor is Color.Empty.
      /// </summary>
      public Color GetFillColor(OfficeVmlShape vmlShape) {
         if (((VmlShapeType)vmlShape).Filled == false)
            return DXColor.Empty;
         return ((VmlShapeType)vmlShape).FillColor != Color.Empty ? ((VmlShapeType)vmlShape).FillColor : Color.White;
      }
      internal void ApplyStyleBodyProperties(VmlShapeStyleProperties shapeStyleProperties, DrawingTextBodyProperties bodyProperties) {
         // In ApplyLayoutFlow the "mso-layout-flow-alt" key is read after "layout-flow", so it
         // wins when both are present.
         ApplyAutofit(shapeStyleProperties, bodyProperties);
         ApplyTextWrappingType(shapeStyleProperties, bodyProperties);
         ApplyRotation(shapeStyleProperties, bodyProperties);
         ApplyLayoutFlow(shapeStyleProperties, bodyProperties);
         ApplyTextAnchoringType(shapeStyleProperties, bodyProperties);
      }
      /// <summary>
      /// Horizontal and vertical position types are always assigned, even when the style has no
      /// matching key, so any earlier values are replaced by Column or Paragraph.
      /// </summary>
      internal void ApplyStyleContainerProperties(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         ApplyRelativeVerticalSize(shapeStyleProperties, containerProperties);
         ApplyRelativeHorizontalSize(shapeStyleProperties, containerProperties);
         ApplyExtent(shapeStyleProperties, containerProperties);
         ApplyHorizontalPositionAlignment(shapeStyleProperties, containerProperties);
         ApplyVerticalPositionAlignment(shapeStyleProperties, containerProperties);
         ApplyHorizontalPositionType(shapeStyleProperties, containerProperties);
         ApplyVerticalPositionType(shapeStyleProperties, containerProperties);
         ApplyOffsets(shapeStyleProperties, containerProperties);
         ApplyZOrder(shapeStyleProperties, containerProperties);
         ApplyDistance(shapeStyleProperties, containerProperties);
         ApplyWrapPolygonEdited(shapeStyleProperties, containerProperties);
         ApplyVisibility(shapeStyleProperties, containerProperties);
      }
      /// <summary>
      /// DxWidth and DxHeight copy the current extent, so this must run after
      /// ApplyStyleContainerProperties for the imported width and height to carry over.
      /// </summary>
      internal void ApplyHrStyleContainerProperties(WordVMLShape vmlShape, DrawingObjectContainerProperties containerProperties) {
         HorizontalLineObjectHelper helper = new HorizontalLineObjectHelper();
         containerProperties.HRHorizontalPositionAlignment = helper.GetHorizontalAlignmentFromBinary(vmlShape.HrAlign);
         containerProperties.DxWidth = containerProperties.ExtentWidth;
         containerProperties.DxHeight = containerProperties.ExtentHeight;
         containerProperties.HRRelativeHorizontalSize = helper.GetRelativeHorizontalSizeFromBinary(vmlShape.HrPct);
         containerProperties.NoShade = vmlShape.HrNoShade;
         containerProperties.HorizontalRuleStandardDisplay = vmlShape.HrStd;
         containerProperties.HorizontalRule = vmlShape.IsHr;
      }
      /// <summary>
      /// Nothing is set without a percent. A percent with no "relative" key is measured from
      /// Margin.
      /// </summary>
      void ApplyRelativeVerticalSize(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         string relative = shapeStyleProperties.GetProperty("mso-height-relative");
         string percent = shapeStyleProperties.GetProperty("mso-height-percent");
         if (String.IsNullOrEmpty(percent))
            return;
         DrawingObjectRelativeFromVertical relativeFromVertical = !String.IsNullOrEmpty(relative) ? GetDrawingObjectRelativeFromVertical(relative) : DrawingObjectRelativeFromVertical.Margin;
         containerProperties.RelativeVerticalSize = new DrawingObjectRelativeVerticalSize(relativeFromVertical, GetPercentValue(percent));
      }
      /// <summary>
      /// Mirrors ApplyRelativeVerticalSize for width; without "mso-width-relative" the size is
      /// relative to Margin.
      /// </summary>
      void ApplyRelativeHorizontalSize(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         string relative = shapeStyleProperties.GetProperty("mso-width-relative");
         string percent = shapeStyleProperties.GetProperty("mso-width-percent");
         if (String.IsNullOrEmpty(percent))
            return;
         DrawingObjectRelativeFromHorizontal relativeFromHorizontal = !String.IsNullOrEmpty(relative) ? GetDrawingObjectRelativeFromHorizontal(relative) : DrawingObjectRelativeFromHorizontal.Margin;
         containerProperties.RelativeHorizontalSize = new DrawingObjectRelativeHorizontalSize(relativeFromHorizontal, GetPercentValue(percent));
      }
      /// <summary>
      /// Virtual so a subclass can supply geometry it has already computed. A missing key keeps the
      /// current extent for that dimension.
      /// </summary>
      protected virtual void ApplyExtent(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         UnitConverter converter = new UnitConverter(containerProperties.DocumentModel.UnitConverter);
         string width = shapeStyleProperties.GetProperty("width");
         if (!String.IsNullOrEmpty(width))
            containerProperties.ExtentWidth = converter.ToModelUnits(new DXUnit(width));
         string height = shapeStyleProperties.GetProperty("height");
         if (!String.IsNullOrEmpty(height))
            containerProperties.ExtentHeight = converter.ToModelUnits(new DXUnit(height));
      }
      void ApplyHorizontalPositionAlignment(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         string horizontalPositionAlignment = shapeStyleProperties.GetProperty("mso-position-horizontal");
         if (String.IsNullOrEmpty(horizontalPositionAlignment))
            return;
         containerProperties.HorizontalPositionAlignment = GetDrawingObjectHorizontalPositionAlignment(horizontalPositionAlignment);
      }
      /// <summary>
      /// A missing key passes null, which matches no table entry, so the result is Column.
      /// </summary>
      void ApplyHorizontalPositionType(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         string horizontalPositionType = shapeStyleProperties.GetProperty("mso-position-horizontal-relative");
         containerProperties.HorizontalPositionType = GetDrawingObjectHorizontalPositionType(horizontalPositionType);
      }
      /// <summary>
      /// "left" sets the offset and "margin-left" adds to it. For example,
      /// "left:10pt;margin-left:5pt" gives the model units of 15pt. With only a margin, the margin
      /// is added to whatever HorizontalOffset already held. The vertical axis works the same way.
      /// </summary>
      protected virtual void ApplyOffsets(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         UnitConverter converter = new UnitConverter(containerProperties.DocumentModel.UnitConverter);
         string left = shapeStyleProperties.GetProperty("left");
         if (!String.IsNullOrEmpty(left))
            containerProperties.HorizontalOffset = converter.ToModelUnits(new DXUnit(left));
         string marginLeft = shapeStyleProperties.GetProperty("margin-left");
         if (!String.IsNullOrEmpty(marginLeft))
            containerProperties.HorizontalOffset += converter.ToModelUnits(new DXUnit(marginLeft));
         string top = shapeStyleProperties.GetProperty("top");
         if (!String.IsNullOrEmpty(top))
            containerProperties.VerticalOffset = converter.ToModelUnits(new DXUnit(top));
         string marginTop = shapeStyleProperties.GetProperty("margin-top");
         if (!String.IsNullOrEmpty(marginTop))
            containerProperties.VerticalOffset += converter.ToModelUnits(new DXUnit(marginTop));
      }
      void ApplyVerticalPositionAlignment(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         string verticalPositionAlignment = shapeStyleProperties.GetProperty("mso-position-vertical");
         if (String.IsNullOrEmpty(verticalPositionAlignment))
            return;
         containerProperties.VerticalPositionAlignment = GetDrawingObjectVerticalPositionAlignment(verticalPositionAlignment);
      }
      /// <summary>
      /// A missing key yields Paragraph, the default in GetDrawingObjectVerticalPositionType.
      /// </summary>
      void ApplyVerticalPositionType(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         string verticalPositionType = shapeStyleProperties.GetProperty("mso-position-vertical-relative");
         containerProperties.VerticalPositionType = GetDrawingObjectVerticalPositionType(verticalPositionType);
      }
      void ApplyZOrder(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         string zIndexValue = shapeStyleProperties.GetProperty("z-index");
         if (String.IsNullOrEmpty(zIndexValue))
            return;
         // Parsed through DXUnit and cast, so any fractional part is truncated toward zero.
         containerProperties.ZOrder = (int)(new DXUnit(zIndexValue).Value);
      }
      void ApplyDistance(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         // Each of the four distances is set independently and only when its key is present.
         DocumentModelUnitConverter cssUnitConverter = containerProperties.DocumentModel.UnitConverter;
         string bottomDistance = shapeStyleProperties.GetProperty("mso-wrap-distance-bottom");
         if (!String.IsNullOrEmpty(bottomDistance))
            containerProperties.BottomDistance = GetModelUnitsFromUnitOrEmuValue(cssUnitConverter, bottomDistance);
         string leftDistance = shapeStyleProperties.GetProperty("mso-wrap-distance-left");
         if (!String.IsNullOrEmpty(leftDistance))
            containerProperties.LeftDistance = GetModelUnitsFromUnitOrEmuValue(cssUnitConverter, leftDistance);
         string topDistance = shapeStyleProperties.GetProperty("mso-wrap-distance-top");
         if (!String.IsNullOrEmpty(topDistance))
            containerProperties.TopDistance = GetModelUnitsFromUnitOrEmuValue(cssUnitConverter, topDistance);
         string rightDistance = shapeStyleProperties.GetProperty("mso-wrap-distance-right");
         if (!String.IsNullOrEmpty(rightDistance))
            containerProperties.RightDistance = GetModelUnitsFromUnitOrEmuValue(cssUnitConverter, rightDistance);
      }
      void ApplyVisibility(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         string visibility = shapeStyleProperties.GetProperty("visibility");
         if (String.IsNullOrEmpty(visibility))
            return;
         // Only "hidden" hides the shape; any other non-empty value, such as "visible", clears
         // Hidden.
         containerProperties.Hidden = visibility == "hidden";
      }
      void ApplyWrapPolygonEdited(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         string wrapPolygonEdited = shapeStyleProperties.GetProperty("mso-wrap-edited");
         if (String.IsNullOrEmpty(wrapPolygonEdited))
            return;
      }
      /// <summary>
      /// Unlike most steps, a missing key still writes a value: AutoFit becomes None.
      /// </summary>
      void ApplyAutofit(VmlShapeStyleProperties shapeStyleProperties, DrawingTextBodyProperties bodyProperties) {
         string autofit = shapeStyleProperties.GetProperty("mso-fit-shape-to-text");
         if (String.IsNullOrEmpty(autofit)) {
            bodyProperties.AutoFit = DrawingTextAutoFit.None;
            return;
         }
         // Only the exact string "t" enables shape autofit; "true" or "f" give None.
         bodyProperties.AutoFit = autofit == "t" ? DrawingTextAutoFit.Shape : DrawingTextAutoFit.None;
      }
      void ApplyTextWrappingType(VmlShapeStyleProperties shapeStyleProperties, DrawingTextBodyProperties bodyProperties) {
         string wrapStyle = shapeStyleProperties.GetProperty("mso-wrap-style");
         if (String.IsNullOrEmpty(wrapStyle))
            return;
         // Only "square" maps to Square; every other non-empty value turns wrapping off.
         bodyProperties.TextWrapping = wrapStyle == "square" ? DrawingTextWrappingType.Square : DrawingTextWrappingType.None;
      }
      void ApplyRotation(VmlShapeStyleProperties shapeStyleProperties, DrawingTextBodyProperties bodyProperties) {
         string rotation = shapeStyleProperties.GetProperty("rotation");
         if (String.IsNullOrEmpty(rotation))
            return;
         bodyProperties.Rotation = GetAngleValue(bodyProperties.DocumentModel.UnitConverter, rotation);
      }
      void ApplyLayoutFlow(VmlShapeStyleProperties shapeStyleProperties, DrawingTextBodyProperties bodyProperties) {
         string layoutFlow = shapeStyleProperties.GetProperty("layout-flow");
         // Values beginning with "horizontal" keep horizontal text; any other non-empty value
         // gives Vertical.
         if (!String.IsNullOrEmpty(layoutFlow))
            bodyProperties.VerticalText = layoutFlow.StartsWith("horizontal") ? DrawingTextVerticalTextType.Horizontal : DrawingTextVerticalTextType.Vertical;
         string layoutFlowAlt = shapeStyleProperties.GetProperty("mso-layout-flow-alt");
         // Any non-empty value, whatever it says, selects Vertical270 and overrides the
         // "layout-flow" result above.
         if (!String.IsNullOrEmpty(layoutFlowAlt))
            bodyProperties.VerticalText = DrawingTextVerticalTextType.Vertical270;
      }
      void ApplyTextAnchoringType(VmlShapeStyleProperties shapeStyleProperties, DrawingTextBodyProperties bodyProperties) {
         string textAnchorType = shapeStyleProperties.GetProperty("v-text-anchor");
         if (String.IsNullOrEmpty(textAnchorType))
            return;
         // Both settings come from the same string. For example, "middle-center" gives a Center
         // anchor and AnchorCenter true.
         bodyProperties.Anchor = GetDrawingTextAnchoringType(textAnchorType);
         bodyProperties.AnchorCenter = GetDrawingTextAnchoringCenter(textAnchorType);
      }
      /// <summary>
      /// Returns thousandths of a percent. "50%" gives 50000, a bare integer is multiplied by 100
      /// (so "500" also gives 50000), and anything that does not parse gives 100000, meaning 100%.
      /// </summary>
      int GetPercentValue(string value) {
         value = value.Trim();
         if (value.EndsWith('%')) {
            double percent;
            if (Double.TryParse(value.AsSpan(0, value.Length - 1), NumberStyles.Float, CultureInfo.InvariantCulture, out percent))
               return (int)(percent * 1000);
         }
         else {
            int percent;
            if (Int32.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out percent))
               return percent * 100;
         }
         return (100 * 1000);
      }
      /// <summary>
      /// Scans the exporter's table and accepts either the WordML or the OpenXml spelling of a
      /// value. When several entries share a spelling, the first in the dictionary's enumeration
      /// order wins; no match gives Margin.
      /// </summary>
      DrawingObjectRelativeFromVertical GetDrawingObjectRelativeFromVertical(string value) {
         Dictionary<DrawingObjectRelativeFromVertical, WordProcessingMLValue> cssValueTable = WordProcessingMLBaseExporter.drawingObjectCssRelativeFromVerticalTable.Value;
         foreach (DrawingObjectRelativeFromVertical key in cssValueTable.Keys) {
            if (value == cssValueTable[key].WordMLValue || value == cssValueTable[key].OpenXmlValue)
               return key;
         }
         return DrawingObjectRelativeFromVertical.Margin;
      }
      DrawingObjectRelativeFromHorizontal GetDrawingObjectRelativeFromHorizontal(string value) {
         Dictionary<DrawingObjectRelativeFromHorizontal, WordProcessingMLValue> cssValueTable = WordProcessingMLBaseExporter.drawingObjectCssRelativeFromHorizontalTable.Value;
         foreach (DrawingObjectRelativeFromHorizontal key in cssValueTable.Keys) {
            if (value == cssValueTable[key].WordMLValue || value == cssValueTable[key].OpenXmlValue)
               return key;
         }
         return DrawingObjectRelativeFromHorizontal.Margin;
      }
      /// <summary>
      /// Same scan as above; unknown values give None, so the alignment is cleared rather than
      /// kept.
      /// </summary>
      DrawingObjectHorizontalPositionAlignment GetDrawingObjectHorizontalPositionAlignment(string value) {
         Dictionary<DrawingObjectHorizontalPositionAlignment, WordProcessingMLValue> cssValueTable = WordProcessingMLBaseExporter.drawingObjectHorizontalPositionAlignmentTable.Value;
         foreach (DrawingObjectHorizontalPositionAlignment key in cssValueTable.Keys) {
            if (value == cssValueTable[key].WordMLValue || value == cssValueTable[key].OpenXmlValue)
               return key;
         }
         return DrawingObjectHorizontalPositionAlignment.None;
      }
      DrawingObjectHorizontalPositionType GetDrawingObjectHorizontalPositionType(string value) {
         // This fallback table is matched on its OpenXml spelling only; a null or unknown value
         // gives Column.
         Dictionary<DrawingObjectHorizontalPositionType, WordProcessingMLValue> cssValueTable = WordProcessingMLBaseExporter.drawingObjectOpenXMLFallbackHorizontalPositionType.Value;
         foreach (DrawingObjectHorizontalPositionType key in cssValueTable.Keys)
            if (value == cssValueTable[key].OpenXmlValue)
               return key;
         return DrawingObjectHorizontalPositionType.Column;
      }
      DrawingObjectVerticalPositionAlignment GetDrawingObjectVerticalPositionAlignment(string value) {
         Dictionary<DrawingObjectVerticalPositionAlignment, WordProcessingMLValue> cssValueTable = WordProcessingMLBaseExporter.drawingObjectVerticalPositionAlignmentTable.Value;
         foreach (DrawingObjectVerticalPositionAlignment key in cssValueTable.Keys) {
            if (value == cssValueTable[key].WordMLValue || value == cssValueTable[key].OpenXmlValue)
               return key;
         }
         return DrawingObjectVerticalPositionAlignment.None;
      }
      DrawingObjectVerticalPositionType GetDrawingObjectVerticalPositionType(string value) {
         // As above, matched on OpenXml spelling only; a null or unknown value gives Paragraph.
         Dictionary<DrawingObjectVerticalPositionType, WordProcessingMLValue> cssValueTable = WordProcessingMLBaseExporter.drawingObjectOpenXMLFallbackVerticalPositionType.Value;
         foreach (DrawingObjectVerticalPositionType key in cssValueTable.Keys)
            if (value == cssValueTable[key].OpenXmlValue)
               return key;
         return DrawingObjectVerticalPositionType.Paragraph;
      }
      DrawingTextAnchoringType GetDrawingTextAnchoringType(string value) {
         // Comparison ignores case. Compound values such as "middle-center" keep their vertical
         // part, the word before the first '-'. Unknown values fall to the default, Top.
         switch (value.Split('-')[0].ToUpper()) {
            case "TOP":
               return DrawingTextAnchoringType.Top;
            case "MIDDLE":
               return DrawingTextAnchoringType.Center;
            case "BOTTOM":
               return DrawingTextAnchoringType.Bottom;
            default:
               return DrawingTextAnchoringType.Top;
         }
      }
      /// <summary>
      /// A case-insensitive substring test, so "middle-center" and "Center" are true and "top" is
      /// false.
      /// </summary>
      bool GetDrawingTextAnchoringCenter(string value) {
         return value.ToUpper().Contains("CENTER");
      }
      /// <summary>
      /// A bare integer is read as EMUs, for example "114300" goes through EmuToModelUnits. Any
      /// other text, such as "9pt", is parsed as a CSS length.
      /// </summary>
      int GetModelUnitsFromUnitOrEmuValue(DocumentModelUnitConverter cssUnitConverter, string propertyValue) {
         int result;
         UnitConverter converter = new UnitConverter(cssUnitConverter);
         if (!Int32.TryParse(propertyValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out result)) {
            DXUnit unit = new DXUnit(propertyValue);
            return converter.ToModelUnits(unit);
         }
         else {
            return cssUnitConverter.EmuToModelUnits(result);
         }
      }
      /// <summary>
      /// A rotation written in degrees goes through DegreeToModelUnits; any other unit type goes
      /// through FDToModelUnits.
      /// </summary>
      int GetAngleValue(DocumentModelUnitConverter unitConverter, string angle) {
         DXRotationUnit rotation = new DXRotationUnit(angle);
         UnitConverter converter = new UnitConverter(unitConverter);
         if (rotation.Type != DXUnitType.DegreeType)
            return converter.FDToModelUnits(rotation);
         return converter.DegreeToModelUnits(rotation);
      }
   }
}
