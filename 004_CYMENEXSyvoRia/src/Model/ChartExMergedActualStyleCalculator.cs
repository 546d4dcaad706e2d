/*
 * Layers a resolved ChartExActualStyleInfo under explicit shape and text properties. It returns
 * new copies in which only the unset, default or empty parts are filled from the style, so
 * explicit values win. Both public methods switch history off around the work and back on in a
 * finally block. Shape merging also records whether a style-supplied solid fill and solid outline
 * share a color. Character attributes merge through callbacks writing into the shared
 * characterPropertiesInfo field.
 */
using System;
using System.Globalization;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model {
	public class ChartExMergedActualStyleCalculator {
		readonly ChartExActualStyleInfo styleInfo;
		/// <summary>
		/// Scratch target for the Set* callbacks, replaced by a clone of the result's info at the
		/// start of each character merge.
		/// </summary>
		DrawingTextCharacterInfo characterPropertiesInfo;
		public ChartExMergedActualStyleCalculator(ChartExActualStyleInfo styleInfo) {
			this.styleInfo = styleInfo;
		}
		IDocumentModel DocumentModel { get { return styleInfo.ShapeProperties.DocumentModel; } }
		/// <summary>
		/// Assigned only when the fill came from the style as a solid fill and a default outline
		/// was replaced by a solid-filled style outline; in any other case it keeps the value an
		/// earlier call left, false on a new instance.
		/// </summary>
		public bool StyleFillColorEqualsOutlineColor { get; private set; }
		public ShapeProperties GetMergedShapeProperties(ShapeProperties shapeProperties) {
			DocumentModel.History.DisableHistory();
			try {
				return GetMergedShapePropertiesCore(shapeProperties);
			}
			finally {
				DocumentModel.History.EnableHistory();
			}
		}
		ShapeProperties GetMergedShapePropertiesCore(ShapeProperties shapeProperties) {
			ShapeProperties result = new ShapeProperties(DocumentModel);
			result.CopyFrom(shapeProperties);
			ShapeProperties styleInfoShapeProperties = styleInfo.ShapeProperties;
			DrawingColor shapeColor = null;
			// A None fill is replaced by a clone of the style fill; shapeColor is captured only
			// when that fill is solid, and stays null otherwise so the outline color comparison is
			// skipped.
			if (result.Fill.FillType == DrawingFillType.None) {
				result.SetDrawingFillCore(styleInfoShapeProperties.Fill.CloneTo(DocumentModel));
				DrawingSolidFill solidFill = result.Fill as DrawingSolidFill;
				if (solidFill != null)
					shapeColor = solidFill.Color;
			}
			Outline outline = result.Outline;
			// A default outline is replaced wholesale by the style outline; the color comparison
			// needs both fills to be solid.
			if (outline.IsDefault) {
				outline.CopyFrom(styleInfoShapeProperties.Outline);
				DrawingSolidFill solidFill = outline.Fill as DrawingSolidFill;
				if (solidFill != null && shapeColor != null)
					StyleFillColorEqualsOutlineColor = shapeColor.Equals(solidFill.Color);
			}
			ContainerEffect containerEffect = result.EffectStyle.ContainerEffect;
			// Style effects are used only when the shape has no container effect of its own and
			// the style's list applies.
			if (containerEffect.IsEmpty && styleInfoShapeProperties.EffectStyle.ContainerEffect.ApplyEffectList)
				containerEffect.CopyFrom(styleInfoShapeProperties.EffectStyle.ContainerEffect);
			return result;
		}
		public TextProperties GetMergedTextProperties(TextProperties textProperties) {
			DocumentModel.History.DisableHistory();
			try {
				return GetMergedTextPropertiesCore(textProperties);
			}
			finally {
				DocumentModel.History.EnableHistory();
			}
		}
		TextProperties GetMergedTextPropertiesCore(TextProperties textProperties) {
			// The copy is built against textProperties.DocumentModel, not the style's model; body
			// properties come from the style only when the copy's are default.
			TextProperties result = new TextProperties(textProperties.DocumentModel);
			result.CopyFrom(textProperties);
			DrawingTextBodyProperties bodyProperties = result.BodyProperties;
			if (bodyProperties.IsDefault)
				bodyProperties.CopyFrom(styleInfo.TextBodyProperties);
			DrawingTextParagraphCollection paragraphs = result.Paragraphs;
			DrawingTextCharacterProperties characterProperties = styleInfo.TextCharacterProperties;
			// Default style character properties leave paragraphs alone. Otherwise an empty
			// collection gets one new paragraph carrying the style's character defaults, and each
			// existing paragraph has its default character properties merged with the style's.
			if (!characterProperties.IsDefault) {
				if (paragraphs.Count == 0) {
					DrawingTextParagraph paragraph = new DrawingTextParagraph(DocumentModel);
					SetupTextCharacterProperties(paragraph.ParagraphProperties.DefaultCharacterProperties, characterProperties);
					paragraphs.Add(paragraph);
				}
				else {
					foreach (DrawingTextParagraph par in paragraphs)
						SetupTextCharacterProperties(par.ParagraphProperties.DefaultCharacterProperties, characterProperties);
				}
			}
			return result;
		}
		/// <summary>
		/// Each part is taken from the style only when the result's own part is default, empty,
		/// Automatic or None; a null or empty bookmark and an invariant-culture language also count
		/// as unset.
		/// </summary>
		void SetupTextCharacterProperties(DrawingTextCharacterProperties result, DrawingTextCharacterProperties textCharacterProperties) {
			DrawingTextCharacterInfo info = GetMergedTextCharacterPropertiesInfo(result.Info, textCharacterProperties.Info);
			result.AssignInfo(info);
			Outline outline = result.Outline;
			if (outline.IsDefault)
				outline.CopyFrom(textCharacterProperties.Outline);

			DrawingTextFont latin = result.Latin;
			if (latin.IsDefault)
				latin.CopyFrom(textCharacterProperties.Latin);

			DrawingTextFont eastAsian = result.EastAsian;
			if (eastAsian.IsDefault)
				eastAsian.CopyFrom(textCharacterProperties.EastAsian);

			DrawingTextFont symbol = result.Symbol;
			if (symbol.IsDefault)
				symbol.CopyFrom(textCharacterProperties.Symbol);

			DrawingTextFont complexScript = result.ComplexScript;
			if (complexScript.IsDefault)
				complexScript.CopyFrom(textCharacterProperties.ComplexScript);

			ContainerEffect effects = result.Effects;
			if (effects.IsEmpty && textCharacterProperties.Effects.ApplyEffectList)
				effects.CopyFrom(textCharacterProperties.Effects);

			if (result.UnderlineFill == DrawingFill.Automatic)
				result.SetUnderlineFillCore(textCharacterProperties.UnderlineFill.CloneTo(DocumentModel));

			if (result.Fill.FillType == DrawingFillType.None)
				result.SetDrawingFillCore(textCharacterProperties.Fill.CloneTo(DocumentModel));

			if (result.StrokeUnderline == DrawingStrokeUnderline.Automatic)
				result.SetStrokeUnderlineCore(textCharacterProperties.StrokeUnderline.CloneTo(DocumentModel));

			DrawingTextHighlight highlight = result.Highlight;
			if (highlight.IsEmpty)
				highlight.CopyFrom(textCharacterProperties.Highlight);

			if (string.IsNullOrEmpty(result.Bookmark))
				result.Bookmark = textCharacterProperties.Bookmark;

			if (result.Language.Equals(CultureInfo.InvariantCulture))
				result.Language = (CultureInfo)textCharacterProperties.Language.Clone();
			if (result.AlternateLanguage.Equals(CultureInfo.InvariantCulture))
				result.AlternateLanguage = (CultureInfo)textCharacterProperties.AlternateLanguage.Clone();
		}
		/// <summary>
		/// The parameter styleInfo hides the field of the same name here. The merge starts from a
		/// clone of info, so its explicit values survive, and a style attribute is applied only
		/// where info lacks it. Example: info with HasBold and Bold false plus style Bold true
		/// keeps false; info without a font size plus style FontSize 1400 gets 1400 with
		/// HasFontSize set.
		/// </summary>
		DrawingTextCharacterInfo GetMergedTextCharacterPropertiesInfo(DrawingTextCharacterInfo info, DrawingTextCharacterInfo styleInfo) {
			characterPropertiesInfo = info.Clone();
			SetValue(styleInfo.Bold, styleInfo.HasBold, info.HasBold, SetBold);
			SetValue(styleInfo.Italic, styleInfo.HasItalic, info.HasItalic, SetItalic);
			SetValue(styleInfo.Kumimoji, styleInfo.HasKumimoji, info.HasKumimoji, SetKumimoji);
			SetValue(styleInfo.FontSize, styleInfo.HasFontSize, info.HasFontSize, SetFontSize);
			SetValue(styleInfo.Baseline, styleInfo.HasBaseline, info.HasBaseline, SetBaseline);
			SetValue(styleInfo.Caps, styleInfo.HasCaps, info.HasCaps, SetCaps);
			SetValue(styleInfo.Kerning, styleInfo.HasKerning, info.HasKerning, SetKerning);
			SetValue(styleInfo.NoProofing, styleInfo.HasNoProofing, info.HasNoProofing, SetNoProofing);
			SetValue(styleInfo.NormalizeHeight, styleInfo.HasNormalizeHeight, info.HasNormalizeHeight, SetNormalizeHeight);
			SetValue(styleInfo.Spacing, styleInfo.HasSpacing, info.HasSpacing, SetSpacing);
			SetValue(styleInfo.Strikethrough, styleInfo.HasStrikethrough, info.HasStrikethrough, SetStrikethrough);
			SetValue(styleInfo.Underline, styleInfo.HasUnderline, info.HasUnderline, SetUnderline);
			return characterPropertiesInfo;
		}
		void SetUnderline(DrawingTextUnderlineType value) {
			characterPropertiesInfo.Underline = value;
			characterPropertiesInfo.HasUnderline = true;
		}
		void SetStrikethrough(DrawingTextStrikeType value) {
			characterPropertiesInfo.Strikethrough = value;
			characterPropertiesInfo.HasStrikethrough = true;
		}
		void SetSpacing(int value) {
			characterPropertiesInfo.Spacing = value;
			characterPropertiesInfo.HasSpacing = true;
		}
		void SetNormalizeHeight(bool value) {
			characterPropertiesInfo.NormalizeHeight = value;
			characterPropertiesInfo.HasNormalizeHeight = true;
		}
		void SetNoProofing(bool value) {
			characterPropertiesInfo.NoProofing = value;
			characterPropertiesInfo.HasNoProofing = true;
		}
		void SetKerning(int value) {
			characterPropertiesInfo.Kerning = value;
			characterPropertiesInfo.HasKerning = true;
		}
		void SetCaps(DrawingTextCapsType value) {
			characterPropertiesInfo.Caps = value;
			characterPropertiesInfo.HasCaps = true;
		}
		void SetBaseline(int value) {
			characterPropertiesInfo.Baseline = value;
			characterPropertiesInfo.HasBaseline = true;
		}
		void SetFontSize(int value) {
			characterPropertiesInfo.FontSize = value;
			characterPropertiesInfo.HasFontSize = true;
		}
		void SetBold(bool value) {
			characterPropertiesInfo.Bold = value;
			characterPropertiesInfo.HasBold = true;
		}
		void SetItalic(bool value) {
			characterPropertiesInfo.Italic = value;
			characterPropertiesInfo.HasItalic = true;
		}
		void SetKumimoji(bool value) {
			characterPropertiesInfo.Kumimoji = value;
			characterPropertiesInfo.HasKumimoji = true;
		}
		/// <summary>
		/// The non-short-circuit &amp; gives the same result as &amp;&amp; here, because both
		/// operands are plain bool values already computed.
		/// </summary>
		void SetValue<T>(T styleValue, bool styleHasValue, bool resultHasValue, Action<T> setValue) {
			if (!resultHasValue & styleHasValue)
				setValue(styleValue);
		}
	}
}
