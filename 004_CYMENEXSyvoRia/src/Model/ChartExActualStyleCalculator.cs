/*
 * Builds a standalone ChartExActualStyleInfo for one chart style entry. It layers the entry's own
 * shape, text-body and character properties over the document theme's format and font schemes,
 * looked up by the entry's fill, effect, line and font reference indices. Calculate resolves the
 * shape part, then the text body, then the character part, with history off for the whole run and
 * back on in a finally block even if a step throws. Fill, effects and outline keep the entry's
 * value unless it is None or default. Outline attributes merge one by one through callbacks
 * writing into the shared outlineInfo field.
 */
using System;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartExActualStyleCalculator {
		readonly ChartExStyleEntry entry;
		/// <summary>
		/// Scratch target for the SetOutline* callbacks. GetMergedOutlineInfo replaces it with a
		/// fresh OutlineInfo before each field-by-field merge, so flags from an earlier call don't
		/// leak in, and one merge must finish before another starts on the same instance.
		/// </summary>
		OutlineInfo outlineInfo;
		public ChartExActualStyleCalculator(ChartExStyleEntry entry) {
			this.entry = entry;
		}
		IDocumentModel DocumentModel { get { return entry.DocumentModel; } }
		/// <summary>
		/// Fills are cloned into DocumentModel rather than shared with the entry or theme.
		/// Disabling history keeps the writes into the new result out of the document history.
		/// </summary>
		public ChartExActualStyleInfo Calculate() {
			ChartExActualStyleInfo result = new ChartExActualStyleInfo(DocumentModel);
			DocumentModel.History.DisableHistory();
			try {
				SetupShapeProperties(result.ShapeProperties, entry.ShapeProperties);
				result.TextBodyProperties.CopyFrom(entry.TextBodyProperties);
				SetupTextCharacterProperties(result.TextCharacterProperties, entry.TextCharacterProperties);
			}
			finally {
				DocumentModel.History.EnableHistory();
			}
			return result;
		}
		void SetupTextCharacterProperties(DrawingTextCharacterProperties result, DrawingTextCharacterProperties textCharacterProperties) {
			result.CopyFrom(textCharacterProperties);
			// Only the Major and Minor indices yield a font scheme part; any other index gives
			// null, and the copied character properties stand as they are.
			ThemeFontSchemePart themeFonts = GetThemeFonts(entry.FontReferenceIdx, DocumentModel.OfficeTheme.FontScheme);
			if (themeFonts != null) {
				string latinTypeface = result.Latin.Typeface;
				// An empty typeface or one starting with "+mn" or "+mj" is taken to defer to the theme. Any
				// other name is an explicit choice and is kept.
				if (string.IsNullOrEmpty(latinTypeface) || latinTypeface.StartsWith("+mn") || latinTypeface.StartsWith("+mj")) {
					result.Latin.CopyFrom(themeFonts.Latin);
					// After the theme's Latin font is copied, its typeface is replaced by the one
					// the scheme gives for this index and the result's language, so the final
					// typeface depends on Language as well as on the index.
					latinTypeface = DocumentModel.OfficeTheme.FontScheme.GetTypeface(entry.FontReferenceIdx, result.Language);
					result.Latin.Typeface = latinTypeface;
				}
			}
		}
		ThemeFontSchemePart GetThemeFonts(XlFontSchemeStyles fontIdx, ThemeFontScheme fontScheme) {
			if (fontIdx == XlFontSchemeStyles.Major)
				return fontScheme.MajorFont;
			if (fontIdx == XlFontSchemeStyles.Minor)
				return fontScheme.MinorFont;
			return null;
		}
		void SetupShapeProperties(ShapeProperties result, ShapeProperties shapeProperties) {
			result.SetDrawingFillCore(GetShapeFill(shapeProperties).CloneTo(DocumentModel));
			SetupEffectStyle(result.EffectStyle);
			SetupOutline(result.Outline);
		}
		/// <summary>
		/// Keeps the entry's fill unless its type is None and the theme has a fill for
		/// FillReferenceIdx; if the theme lookup returns null, the None fill is kept.
		/// </summary>
		IDrawingFill GetShapeFill(ShapeProperties shapeProperties) {
			IDrawingFill shapeFill = shapeProperties.Fill;
			IDrawingFill themeFill = DocumentModel.OfficeTheme.FormatScheme.GetFill(entry.FillReferenceIdx);
			if (shapeFill.FillType == DrawingFillType.None && themeFill != null)
				return themeFill;
			return shapeFill;
		}
		/// <summary>
		/// Four cases: neither side set leaves result as constructed; only the theme set copies the
		/// theme style; only the entry set copies the entry style; both set merges just the
		/// container effects.
		/// </summary>
		void SetupEffectStyle(DrawingEffectStyle result) {
			DrawingEffectStyle shapeEffectStyle = entry.ShapeProperties.EffectStyle;
			DrawingEffectStyle themeEffectStyle = DocumentModel.OfficeTheme.FormatScheme.GetEffectStyle(entry.EffectReferenceIdx);
			if (shapeEffectStyle.IsDefault && themeEffectStyle == null)
				return;
			if (shapeEffectStyle.IsDefault)
				result.CopyFrom(themeEffectStyle);
			else if (themeEffectStyle == null)
				result.CopyFrom(shapeEffectStyle);
			else {
				SetupEffects(result.ContainerEffect, shapeEffectStyle.ContainerEffect, themeEffectStyle.ContainerEffect);
			}
		}
		/// <summary>
		/// The entry's effect list wins whenever it applies, otherwise the theme's if that applies;
		/// if neither applies, result is left untouched.
		/// </summary>
		void SetupEffects(ContainerEffect result, ContainerEffect shapeEffects, ContainerEffect themeEffects) {
			if (shapeEffects.ApplyEffectList)
				result.CopyFrom(shapeEffects);
			else if(themeEffects.ApplyEffectList)
				result.CopyFrom(themeEffects);
		}
		void SetupOutline(Outline result) {
			Outline shapeOutline = entry.ShapeProperties.Outline;
			Outline themeOutline = DocumentModel.OfficeTheme.FormatScheme.GetOutline(entry.LineReferenceIdx);
			if (shapeOutline.IsDefault && themeOutline == null)
				return;
			OutlineInfo info = GetMergedOutlineInfo(shapeOutline, themeOutline);
			result.AssignInfo(info);
			IDrawingFill fill;
			// The theme outline fill is taken even if it is itself None; only a null theme outline
			// keeps the entry's fill.
			if (shapeOutline.Fill.FillType == DrawingFillType.None && themeOutline != null)
				fill = themeOutline.Fill;
			else
				fill = shapeOutline.Fill;
			result.SetDrawingFillCore(fill.CloneTo(DocumentModel));
		}
		/// <summary>
		/// SetupOutline returns early when the entry outline is default and the theme outline null,
		/// so the first branch here always has a theme outline to clone. When both exist, each
		/// attribute comes from the entry if flagged there, else from the theme if flagged there,
		/// else stays unset. Example: entry HasWidth with Width 2, theme HasWidth with Width 5 and
		/// HasDashing gives Width 2, the theme's Dashing, and every other Has flag false.
		/// </summary>
		OutlineInfo GetMergedOutlineInfo(Outline shapeOutline, Outline themeOutline) {
			if (shapeOutline.IsDefault)
				return themeOutline.Info.Clone();
			if (themeOutline == null)
				return shapeOutline.Info.Clone();
			outlineInfo = new OutlineInfo();
			SetValue(shapeOutline.JoinStyle, shapeOutline.HasLineJoinStyle, themeOutline.JoinStyle, themeOutline.HasLineJoinStyle, SetOutlineJoinStyle);
			SetValue(shapeOutline.Dashing, shapeOutline.HasDashing, themeOutline.Dashing, themeOutline.HasDashing, SetOutlineDashing);
			SetValue(shapeOutline.HeadLength, shapeOutline.HasHeadLength, themeOutline.HeadLength, themeOutline.HasHeadLength, SetOutlineHeadLength);
			SetValue(shapeOutline.HeadWidth, shapeOutline.HasHeadWidth, themeOutline.HeadWidth, themeOutline.HasHeadWidth, SetOutlineHeadWidth);
			SetValue(shapeOutline.HeadType, shapeOutline.HasHeadType, themeOutline.HeadType, themeOutline.HasHeadType, SetOutlineHeadType);
			SetValue(shapeOutline.TailLength, shapeOutline.HasTailLength, themeOutline.TailLength, themeOutline.HasTailLength, SetOutlineTailLength);
			SetValue(shapeOutline.TailWidth, shapeOutline.HasTailWidth, themeOutline.TailWidth, themeOutline.HasTailWidth, SetOutlineTailWidth);
			SetValue(shapeOutline.TailType, shapeOutline.HasTailType, themeOutline.TailType, themeOutline.HasTailType, SetOutlineTailType);
			SetValue(shapeOutline.StrokeAlignment, shapeOutline.HasStrokeAlignment, themeOutline.StrokeAlignment, themeOutline.HasStrokeAlignment, SetOutlineStrokeAlignment);
			SetValue(shapeOutline.EndCapStyle, shapeOutline.HasEndCapStyle, themeOutline.EndCapStyle, themeOutline.HasEndCapStyle, SetOutlineEndCapStyle);
			SetValue(shapeOutline.CompoundType, shapeOutline.HasCompoundType, themeOutline.CompoundType, themeOutline.HasCompoundType, SetOutlineCompoundType);
			SetValue(shapeOutline.Width, shapeOutline.HasWidth, themeOutline.Width, themeOutline.HasWidth, SetOutlineWidth);
			SetValue(shapeOutline.MiterLimit, shapeOutline.HasMiterLimit, themeOutline.MiterLimit, themeOutline.HasMiterLimit, SetOutlineMiterLimit);
			return outlineInfo;
		}
		void SetOutlineJoinStyle(LineJoinStyle value) {
			outlineInfo.JoinStyle = value;
			outlineInfo.HasLineJoinStyle = true;
		}
		void SetOutlineDashing(OutlineDashing value) {
			outlineInfo.Dashing = value;
			outlineInfo.HasDashing = true;
		}
		void SetOutlineHeadLength(OutlineHeadTailSize value) {
			outlineInfo.HeadLength = value;
			outlineInfo.HasHeadLength = true;
		}
		void SetOutlineHeadWidth(OutlineHeadTailSize value) {
			outlineInfo.HeadWidth = value;
			outlineInfo.HasHeadWidth = true;
		}
		void SetOutlineTailLength(OutlineHeadTailSize value) {
			outlineInfo.TailLength = value;
			outlineInfo.HasTailLength = true;
		}
		void SetOutlineHeadType(OutlineHeadTailType value) {
			outlineInfo.HeadType = value;
			outlineInfo.HasHeadType = true;
		}
		void SetOutlineTailWidth(OutlineHeadTailSize value) {
			outlineInfo.TailWidth = value;
			outlineInfo.HasTailWidth = true;
		}
		void SetOutlineTailType(OutlineHeadTailType value) {
			outlineInfo.TailType = value;
			outlineInfo.HasTailType = true;
		}
		void SetOutlineStrokeAlignment(OutlineStrokeAlignment value) {
			outlineInfo.StrokeAlignment = value;
			outlineInfo.HasStrokeAlignment = true;
		}
		void SetOutlineEndCapStyle(OutlineEndCapStyle value) {
			outlineInfo.EndCapStyle = value;
			outlineInfo.HasEndCapStyle = true;
		}
		void SetOutlineCompoundType(OutlineCompoundType value) {
			outlineInfo.CompoundType = value;
			outlineInfo.HasCompoundType = true;
		}
		void SetOutlineWidth(int value) {
			outlineInfo.Width = value;
			outlineInfo.HasWidth = true;
		}
		void SetOutlineMiterLimit(int value) {
			outlineInfo.MiterLimit = value;
			outlineInfo.HasMiterLimit = true;
		}
		/// <summary>
		/// Shape value first, theme value second; when neither flag is set the setter is not
		/// called, so the matching Has flag in outlineInfo stays false.
		/// </summary>
		void SetValue<T>(T shapeValue, bool shapeHasValue, T themeValue, bool themeHasValue, Action<T> setValue) {
			if (shapeHasValue)
				setValue(shapeValue);
			else if (themeHasValue)
				setValue(themeValue);
		}
	}
}
