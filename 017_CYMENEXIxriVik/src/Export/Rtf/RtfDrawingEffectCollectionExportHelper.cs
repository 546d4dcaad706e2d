/*
 * Writes a collection of drawing effects as RTF shape properties by double dispatch: Export hands
 * this helper to each effect's Visit, which calls back the matching interface method. Grayscale,
 * color change, luminance and outer shadow effects produce output, and the other visitor methods
 * are empty, so those effects are silently left out. An outer shadow is first converted into a
 * list of binary drawing properties. Each shadow writer then looks up one property type in that
 * list and writes it under its RTF keyword, skipping it when the lookup returns null.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Export.Binary;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfDrawingEffectCollectionExportHelper
	public class RtfDrawingEffectCollectionExportHelper : RtfDrawingColorExportHelperBase<DrawingEffectCollection>, IDrawingEffectVisitor {
		public RtfDrawingEffectCollectionExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// Effects are written in enumeration order, and an empty collection writes nothing.
		/// </summary>
		public override void Export(DrawingEffectCollection drawingEffectCollection) {
			foreach (IDrawingEffect drawingEffect in drawingEffectCollection)
				drawingEffect.Visit(this);
		}
		/// <summary>
		/// No effect instance is passed, so the only output is a true PictureGray flag.
		/// </summary>
		void IDrawingEffectVisitor.GrayScaleEffectVisit() {
			RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.PictureGray, true);
		}
		void IDrawingEffectVisitor.Visit(ColorChangeEffect drawingEffect) {
			// Only ColorFrom is read and written as the transparent picture color; no other member
			// of the effect is exported.
			WriteDrawingColorPropertyCore(RtfDrawingKeywords.PictureTransparent, drawingEffect.ColorFrom);
		}
		void IDrawingEffectVisitor.Visit(LuminanceEffect drawingEffect) {
			// Contrast is written before brightness, and each is converted from model units by the
			// import helper's conversion functions.
			WritePictureContrast(drawingEffect.Contrast); 
			WritePictureBrightness(drawingEffect.Bright);
		}
		void IDrawingEffectVisitor.Visit(OuterShadowEffect drawingEffect) {
			// The same list is passed as both output arguments of CreateShadowProperties, so
			// everything it produces for either target ends up in this one list, which the writers
			// below then search.
			List<IOfficeDrawingProperty> shadowProperties = new List<IOfficeDrawingProperty>();
			BinaryDrawingExportHelper.CreateShadowProperties(drawingEffect, shadowProperties, shadowProperties);
			WriteShadowType(shadowProperties);
			// The color comes straight from the effect rather than from the property list and goes
			// through the shared color writer.
			WriteShadowColor(drawingEffect.Color);
			WriteShadowOpacity(shadowProperties);
			WriteShadowOffsetX(shadowProperties);
			WriteShadowOffsetY(shadowProperties);
			WriteShadowHorizontalScalingFactor(shadowProperties);
			WriteShadowVerticalScalingFactor(shadowProperties);
			WriteShadowHorizontalSkewAngle(shadowProperties);
			WriteShadowVerticalSkewAngle(shadowProperties);
			WriteShadowOriginX(shadowProperties);
			WriteShadowOriginY(shadowProperties);
			WriteShadowStyleBooleanProperties(shadowProperties);
			WriteShadowSoftness(shadowProperties);
		}
		/// <summary>
		/// These visits write nothing, so the effects they receive never reach the RTF output;
		/// supporting one of them means filling in its method.
		/// </summary>
		void IDrawingEffectVisitor.AlphaCeilingEffectVisit() { }
		void IDrawingEffectVisitor.AlphaFloorEffectVisit() { }
		void IDrawingEffectVisitor.Visit(AlphaBiLevelEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(AlphaInverseEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(AlphaModulateEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(AlphaModulateFixedEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(AlphaOutsetEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(AlphaReplaceEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(BiLevelEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(BlendEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(BlurEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(ContainerEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(DuotoneEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(Effect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(FillEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(FillOverlayEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(GlowEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(HSLEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(InnerShadowEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(PresetShadowEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(ReflectionEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(RelativeOffsetEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(SoftEdgeEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(SolidColorReplacementEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(TintEffect drawingEffect) { }
		void IDrawingEffectVisitor.Visit(TransformEffect drawingEffect) { }
		#region Shadow
		void WriteShadowType(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingShadowType>(RtfDrawingKeywords.ShadowType, properties);
		}
		void WriteShadowColor(DrawingColor drawingColor) {
			WriteDrawingColorPropertyCore(RtfDrawingKeywords.ShadowColor, drawingColor);
		}
		void WriteShadowOpacity(List<IOfficeDrawingProperty> properties) {
			// A null lookup result means the list holds no opacity property, and nothing is
			// written.
			DrawingShadowOpacity opacity = GetOfficeArtProperty<DrawingShadowOpacity>(properties);
			if (opacity == null)
				return;
			// The fraction is scaled to 16.16 fixed point and rounded: 0.5 gives 32768, and 0.25
			// gives 16384.
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.ShadowOpacity, (int)Math.Round(opacity.Value * 0x10000));
		}
		void WriteShadowOffsetX(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingShadowOffsetX>(RtfDrawingKeywords.ShadowOffsetX, properties);
		}
		void WriteShadowOffsetY(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingShadowOffsetY>(RtfDrawingKeywords.ShadowOffsetY, properties);
		}
		void WriteShadowHorizontalScalingFactor(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingShadowHorizontalScalingFactor>(RtfDrawingKeywords.ShadowScaleXToX, properties);
		}
		void WriteShadowVerticalScalingFactor(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingShadowVerticalScalingFactor>(RtfDrawingKeywords.ShadowScaleYToY, properties);
		}
		void WriteShadowHorizontalSkewAngle(List<IOfficeDrawingProperty> properties) {
			// The horizontal skew is written under ShadowScaleYToX, and the vertical skew below
			// goes under ShadowScaleXToY.
			WriteIntPropertyCore<DrawingShadowHorizontalSkewAngle>(RtfDrawingKeywords.ShadowScaleYToX, properties);
		}
		void WriteShadowVerticalSkewAngle(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingShadowVerticalSkewAngle>(RtfDrawingKeywords.ShadowScaleXToY, properties);
		}
		void WriteShadowOriginX(List<IOfficeDrawingProperty> properties) {
			DrawingShadowOriginX originX = GetOfficeArtProperty<DrawingShadowOriginX>(properties);
			if (originX == null)
				return;
			// The value is scaled to 16.16 fixed point as opacity is, but the int cast truncates
			// toward zero instead of rounding: 0.5 gives 32768, while a product of 1000.7 gives
			// 1000.
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.ShadowOriginX, (int)(originX.Value * 0x10000));
		}
		void WriteShadowOriginY(List<IOfficeDrawingProperty> properties) {
			DrawingShadowOriginY originY = GetOfficeArtProperty<DrawingShadowOriginY>(properties);
			if (originY == null)
				return;
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.ShadowOriginY, (int)(originY.Value * 0x10000));
		}
		void WriteShadowStyleBooleanProperties(List<IOfficeDrawingProperty> properties) {
			DrawingShadowStyleBooleanProperties styleBooleanProperties = GetOfficeArtProperty<DrawingShadowStyleBooleanProperties>(properties);
			if (styleBooleanProperties == null)
				return;
			// Only the Shadow flag of the style properties is written; their other members are not
			// read here.
			RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.Shadow, styleBooleanProperties.Shadow);
		}
		void WriteShadowSoftness(List<IOfficeDrawingProperty> properties) {
			WriteIntPropertyCore<DrawingShadowSoftness>(RtfDrawingKeywords.ShadowSoftness, properties);
		}
		#endregion
		#region Picture
		void WritePictureBrightness(int bright) {
			// Brightness arrives as an int in model units and is converted before it is written.
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.PictureBrightness, DrawingEffectsImportHelper.BrightnessFromModelUnitsToBinary(bright));
		}
		void WritePictureContrast(int contrast) {
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.PictureContrast, DrawingEffectsImportHelper.ContrastFromModelUnitsToBinary(contrast));
		}
		#endregion
	}
	#endregion
} 
