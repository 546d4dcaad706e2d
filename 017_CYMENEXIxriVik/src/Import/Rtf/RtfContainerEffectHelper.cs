/*
 * Turns the shadow keywords collected for an RTF shape into an outer shadow effect on a
 * ContainerEffect. ApplyProperties goes through ProcessShadow, which stops unless the Shadow
 * keyword is present and true. ProcessShadowCore then reads the color, softness, offsets, scales,
 * skews and origin from the shared ShapePropertiesInfo and converts them. It appends one
 * OuterShadowEffect to the container's effect list.
 */
using System.Collections.Generic;

using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Import.Rtf {
	class RtfContainerEffectHelper : RtfColorPropertiesHelper<ContainerEffect> {
		public RtfContainerEffectHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) : base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(ContainerEffect containerEffect) {
			ProcessShadow(containerEffect);
		}
		/// <summary>
		/// A missing Shadow keyword counts the same as false: no effect is added and
		/// ApplyEffectList is left as it was.
		/// </summary>
		void ProcessShadow(ContainerEffect containerEffect) {
			bool? shadowExists = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.Shadow);
			if (shadowExists == null || !shadowExists.Value)
				return;
			ProcessShadowCore(containerEffect);
		}
		void ProcessShadowCore(ContainerEffect containerEffect) {
			containerEffect.ApplyEffectList = true;
			DrawingColor shadowColor = new DrawingColor(PieceTable.DocumentModel);
			// Opacity is applied to the color before the ShadowColor keyword, and the bool result
			// is not used here.
			ProcessShadowColor(shadowColor);
			int shadowSoftness = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShadowSoftness).GetValueOrDefault();
			int offsetXEmu = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShadowOffsetX).GetValueOrDefault();
			double offsetXModelUnits = Importer.UnitConverter.EmuToModelUnitsF(offsetXEmu);
			int offsetYEmu = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShadowOffsetY).GetValueOrDefault();
			double offsetYModelUnits = Importer.UnitConverter.EmuToModelUnitsF(offsetYEmu);
			// The distance is computed from the raw EMU offsets, while the direction uses the
			// converted model-unit offsets. An absent offset is 0 in both.
			long blurRadius = BinaryDrawingImportHelper.CalculateDistance(offsetXEmu, offsetYEmu);
			int direction = BinaryDrawingImportHelper.CalculateDirection(offsetXModelUnits, offsetYModelUnits);
			int? scaleXToNullable = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShadowScaleXToX);
			// An absent scale defaults to 100000. A present value is rescaled as value * 100000 /
			// denominator with rounding, so a value equal to denominator gives 100000.
			int scaleX = scaleXToNullable != null ? MathUtils.MulDivRoundChecked(scaleXToNullable.Value, 100000, denominator) : 100000;
			int? scaleYToNullable = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShadowScaleYToY);
			int scaleY = scaleYToNullable != null ? MathUtils.MulDivRoundChecked(scaleYToNullable.Value, 100000, denominator) : 100000;
			// Each skew pairs the cross-axis keyword, which defaults to 0, with the same-axis
			// scale. It falls back to denominator when that scale is absent.
			int skewX = BinaryDrawingImportHelper.CalculateSkewAngleCore(ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShadowScaleYToX).GetValueOrDefault(), scaleXToNullable.GetValueOrDefault(denominator));
			int skewY = BinaryDrawingImportHelper.CalculateSkewAngleCore(ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShadowScaleXToY).GetValueOrDefault(), scaleYToNullable.GetValueOrDefault(denominator));
			int? originXToNullable = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShadowOriginX);
			// Origins are 16.16 fixed point, so 32768 becomes 0.5, and a missing origin is 0.
			// Together the two origins pick the shadow alignment.
			double originX = originXToNullable != null ? originXToNullable.Value / 65536d : 0;
			int? originYToNullable = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShadowOriginY);
			double originY = originYToNullable != null ? originYToNullable.Value / 65536d : 0;
			RectangleAlignType shadowAlign = BinaryDrawingImportHelper.GetShadowAlignCore(originX, originY);
			OuterShadowEffectInfo shadowInfo = OuterShadowEffectInfo.Create(shadowSoftness, blurRadius, direction, scaleX, scaleY, skewX, skewY, shadowAlign, false);
			containerEffect.Effects.Add(new OuterShadowEffect(shadowColor, shadowInfo));
		}
		bool ProcessShadowColor(DrawingColor color) {
			ProcessOpacityKeyword(color, RtfDrawingKeywords.ShadowOpacity);
			// Opaque gray (255, 128, 128, 128) is passed as the default color for the ShadowColor
			// keyword.
			return ProcessColorCore(RtfDrawingKeywords.ShadowColor, color, DXColor.FromArgb(255, 128, 128, 128));
		}
	}
}
