/*
 * Turns text stored on imported spreadsheet drawing shapes into the model's drawing text:
 * paragraphs, runs, body insets, anchoring and alignment. It handles three sources. The first is a
 * shape's client textbox, whose runs are built before body and paragraph settings are applied. The
 * second is geometry text flagged by the shape's boolean properties; it is split into one-run
 * paragraphs and styled from the shape's own fill, outline and effects. The third is a VML text
 * box. SetupAnchorCore and SetupTextAlignment map spreadsheet alignment values and are shared by
 * the textbox and VML paths. ShouldImportText and HasVmlShapeText test the conditions that the
 * matching setup methods depend on.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Export.Xl;
using CYMENEX.XtraExport.Xls;
namespace CYMENEX.SyvoRia.Import.Xls {
	#region ModelShapeTextHelper
	public static class ModelShapeTextHelper {
		/// <summary>
		/// True only when the textbox, its data and a non-empty text are all present;
		/// SetupModelShapeText dereferences the first two without checks.
		/// </summary>
		public static bool ShouldImportText(OfficeArtClientTextbox textbox) {
			if (textbox == null)
				return false;
			XlsTextObjData textObjData = textbox.Data;
			if (textObjData == null)
				return false;
			return !string.IsNullOrEmpty(textbox.Data.Text);
		}
		/// <summary>
		/// Expects a shape that passed ShouldImportText. Runs are built first because
		/// SetupParagraphProperties only touches paragraphs already in textProperties when it runs.
		/// </summary>
		public static void SetupModelShapeText(XlsContentBuilder contentBuilder, OfficeArtShapeContainer shape, TextProperties textProperties) {
			OfficeArtClientTextbox clientTextbox = shape.ClientTextbox;
			OfficeArtProperties artProperties = shape.ArtProperties;
			XlsTextObjData textObjData = clientTextbox.Data;
			string text = clientTextbox.Data.Text;
			SetupTextRuns(contentBuilder, clientTextbox.Data.FormatRuns, textProperties, text);
			SetupBodyProperties(textObjData, textProperties.BodyProperties, artProperties);
			SetupParagraphProperties(textObjData, textProperties);
		}
		static void SetupTextRuns(XlsContentBuilder contentBuilder, IList<XlsFormatRun> formatRuns, TextProperties textProperties, string text) {
			XlsTextRunsHelper textRunsHelper = new XlsTextRunsHelper(textProperties);
			// With no format runs, the whole text goes through one AddTextRun call; otherwise the
			// helper lays the text out by the format runs.
			if (formatRuns.Count == 0)
				textRunsHelper.AddTextRun(contentBuilder, text, -1);
			else
				textRunsHelper.SetupTextRuns(contentBuilder, formatRuns, text);
		}
		static void SetupBodyProperties(XlsTextObjData textObjData, DrawingTextBodyProperties bodyProperties, OfficeArtProperties artProperties) {
			SetupAnchor(textObjData, bodyProperties);
			SetupInset(bodyProperties, artProperties);
		}
		/// <summary>
		/// Converts the OfficeArt text margins from EMU to model units. Only sides whose Use flag
		/// is set are overwritten; the rest keep their current inset, and a null property set
		/// changes nothing.
		/// </summary>
		static void SetupInset(DrawingTextBodyProperties bodyProperties, OfficeArtProperties artProperties) {
			if (artProperties == null)
				return;
			DocumentModelUnitConverter unitConverter = bodyProperties.DocumentModel.UnitConverter;
			if (artProperties.UseTextLeft)
				bodyProperties.Inset.Left = unitConverter.EmuToModelUnits(artProperties.TextLeft);
			if (artProperties.UseTextTop)
				bodyProperties.Inset.Top = unitConverter.EmuToModelUnits(artProperties.TextTop);
			if (artProperties.UseTextBottom)
				bodyProperties.Inset.Bottom = unitConverter.EmuToModelUnits(artProperties.TextBottom);
			if (artProperties.UseTextRight)
				bodyProperties.Inset.Right = unitConverter.EmuToModelUnits(artProperties.TextRight);
		}
		static void SetupAnchor(XlsTextObjData textObjData, DrawingTextBodyProperties bodyProperties) {
			XlVerticalAlignment verticalAlignment = textObjData.VerticalAlignment;
			SetupAnchorCore(bodyProperties, verticalAlignment);
		}
		/// <summary>
		/// Maps a spreadsheet vertical alignment to a body anchor for both the textbox and VML
		/// paths; a value outside the five cases throws ArgumentOutOfRangeException.
		/// </summary>
		static void SetupAnchorCore(DrawingTextBodyProperties bodyProperties, XlVerticalAlignment verticalAlignment) {
			switch (verticalAlignment) {
				case XlVerticalAlignment.Bottom:
					bodyProperties.Anchor = DrawingTextAnchoringType.Bottom;
					break;
				case XlVerticalAlignment.Center:
					bodyProperties.Anchor = DrawingTextAnchoringType.Centered;
					break;
				case XlVerticalAlignment.Distributed:
					bodyProperties.Anchor = DrawingTextAnchoringType.Distributed;
					break;
				case XlVerticalAlignment.Justify:
					bodyProperties.Anchor = DrawingTextAnchoringType.Justified;
					break;
				case XlVerticalAlignment.Top:
					bodyProperties.Anchor = DrawingTextAnchoringType.Top;
					break;
				default:
					throw new ArgumentOutOfRangeException("verticalAlignment");
			}
		}
		/// <summary>
		/// Every paragraph gets the same horizontal alignment from the text object and has
		/// ApplyParagraphProperties switched on, even when that alignment leaves TextAlignment
		/// unchanged.
		/// </summary>
		static void SetupParagraphProperties(XlsTextObjData textObjData, TextProperties textProperties) {
			foreach (DrawingTextParagraph paragraph in textProperties.Paragraphs) {
				paragraph.ApplyParagraphProperties = true;
				DrawingTextParagraphProperties paragraphProperties = paragraph.ParagraphProperties;
				XlHorizontalAlignment horizontalAlignment = textObjData.HorizontalAlignment;
				SetupTextAlignment(paragraphProperties, horizontalAlignment);
			}
		}
		/// <summary>
		/// General and CenterContinuous leave TextAlignment as it is, Fill and Justify both become
		/// Justified, and unknown values throw.
		/// </summary>
		static void SetupTextAlignment(DrawingTextParagraphProperties paragraphProperties, XlHorizontalAlignment horizontalAlignment) {
			switch (horizontalAlignment) {
				case XlHorizontalAlignment.General:
					break;
				case XlHorizontalAlignment.Left:
					paragraphProperties.TextAlignment = DrawingTextAlignmentType.Left;
					break;
				case XlHorizontalAlignment.Center:
					paragraphProperties.TextAlignment = DrawingTextAlignmentType.Center;
					break;
				case XlHorizontalAlignment.Right:
					paragraphProperties.TextAlignment = DrawingTextAlignmentType.Right;
					break;
				case XlHorizontalAlignment.Fill:
				case XlHorizontalAlignment.Justify:
					paragraphProperties.TextAlignment = DrawingTextAlignmentType.Justified;
					break;
				case XlHorizontalAlignment.CenterContinuous:
					break;
				case XlHorizontalAlignment.Distributed:
					paragraphProperties.TextAlignment = DrawingTextAlignmentType.Distributed;
					break;
				default:
					throw new ArgumentOutOfRangeException("horizontalAlignment");
			}
		}
		/// <summary>
		/// Does nothing unless the art properties and the model shape exist and the HaveText flag
		/// is both in use and true. Each style flag (normalize, italic, bold, vertical) counts only
		/// when its Use flag is set as well.
		/// </summary>
		public static void SetupModelShapeGeometryText(XlsContentBuilder contentBuilder, OfficeArtShapeContainer shape, ModelShape modelShape) {
			OfficeArtProperties artProperties = shape.ArtProperties;
			if (artProperties == null)
				return;
			if (modelShape == null)
				return;
			DrawingGeometryTextBooleanProperties geometryText = artProperties.GetDrawingGeometryTextBooleanProperties();
			bool haveText = geometryText != null && geometryText.UseHaveText && geometryText.HaveText;
			if (!haveText)
				return;
			SetupGeometryText(contentBuilder, shape, modelShape);
			bool normalizeH = geometryText.UseNormalize && geometryText.Normalize;
			bool italic = geometryText.UseItalic && geometryText.Italic;
			bool bold = geometryText.UseBold && geometryText.Bold;
			string fontName = artProperties.GetDrawingGeometryTextFont();
			DrawingGeometryTextSize sizeProperty = artProperties.GetDrawingGeometryTextSize();
			// Without a size property the size is 24 * 150 = 3600; otherwise it is the value times
			// 100, so 36 also becomes 3600.
			int textSize = sizeProperty == null ? (int)(24 * 150) : (int)(sizeProperty.Value * 100);
			DrawingGeometryTextSpacing spacingProperty = artProperties.GetDrawingGeometryTextSpacing();
			double spacingValue = spacingProperty == null ? (double)1 : spacingProperty.Value;
			// Turns the spacing factor into an absolute spacing scaled by the text size, halved
			// for factors below one. With size 3600, a factor of 1.2 gives 720, 1 gives 0, and 0.8
			// gives 3600 * 0.5 * -0.2 = -360; the int cast below truncates any fraction.
			spacingValue = spacingValue < 1 ? textSize * 0.5 * (spacingValue - 1) : (textSize * (spacingValue - 1));
			DrawingTextAlignmentType textAlign = GetTextAlignment(artProperties.GetDrawingGeometryTextAlign());
			ShapeProperties shapeProperties = modelShape.ShapeProperties;
			// Each paragraph gets the same alignment. Paragraphs made by SetupGeometryText hold
			// exactly one run, which is the run styled here, and their end-run properties are
			// styled too where the paragraph applies them.
			foreach (DrawingTextParagraph paragraph in modelShape.TextProperties.Paragraphs) {
				paragraph.ParagraphProperties.TextAlignment = textAlign;
				IDrawingTextRun run = paragraph.Runs[0];
				SetupGeometryTextRunProperties(modelShape, run.RunProperties, shapeProperties, normalizeH, italic, bold, fontName, textSize, (int)spacingValue);
				if (paragraph.ApplyEndRunProperties) {
					SetupGeometryTextRunProperties(modelShape, paragraph.EndRunProperties, shapeProperties, normalizeH, italic, bold, fontName, textSize, (int)spacingValue);
				}
			}
			// The shape's own outline, fill and effects are cleared only after the runs have taken
			// them; clearing them before the loop would leave the runs nothing to take.
			shapeProperties.Outline = null;
			shapeProperties.OutlineType = OutlineType.NotDefined;
			shapeProperties.Fill = null;
			shapeProperties.EffectStyle.ContainerEffect.Effects.Clear();
			DrawingTextBodyProperties bodyProperties = modelShape.TextProperties.BodyProperties;
			// Geometry text is laid out without wrapping and flagged as coming from WordArt.
			bodyProperties.TextWrapping = DrawingTextWrappingType.None;
			bodyProperties.FromWordArt = true;
			if (geometryText.UseVertical && geometryText.Vertical) {
				bodyProperties.VerticalText = DrawingTextVerticalTextType.Vert;
			}
		}
		/// <summary>
		/// Styles one run from the shape. The fill is cloned into the shape's document model,
		/// outline and effects come through CopyFrom, and the font name goes to both the Latin and
		/// the complex-script typefaces. Size and spacing arrive already computed by the caller.
		/// </summary>
		static void SetupGeometryTextRunProperties(ModelShape modelShape, DrawingTextCharacterProperties runProperties, ShapeProperties shapeProperties, bool normalizeH, bool italic, bool bold, string fontName, int textSize, int spacing) {
			runProperties.Fill = shapeProperties.Fill.CloneTo(modelShape.DocumentModel);
			runProperties.Outline.CopyFrom(shapeProperties.Outline);
			runProperties.Effects.CopyFrom(shapeProperties.EffectStyle.ContainerEffect);
			runProperties.Kerning = 10;
			runProperties.NormalizeHeight = normalizeH;
			runProperties.Italic = italic;
			runProperties.Bold = bold;
			runProperties.Latin.Typeface = fontName;
			runProperties.ComplexScript.Typeface = fontName;
			runProperties.FontSize = textSize;
			runProperties.ApplyFontSize = true;
			runProperties.Latin.Charset = 0;
			runProperties.Latin.PitchFamily = 34;
			runProperties.ComplexScript.Charset = 0;
			runProperties.ComplexScript.PitchFamily = 34;
			runProperties.Spacing = spacing;
		}
		/// <summary>
		/// A missing align property, Stretch and Center all give Center; letter and word
		/// justification both give Distributed; any other type throws.
		/// </summary>
		static DrawingTextAlignmentType GetTextAlignment(DrawingGeometryTextAlign textAlignProperty) {
			DrawingTextAlignmentType textAlignType;
			if (textAlignProperty == null) {
				textAlignType = DrawingTextAlignmentType.Center;
			} else {
				switch (textAlignProperty.AlignType) {
					case DrawingGeometryTextAlignType.Stretch:
						textAlignType = DrawingTextAlignmentType.Center;
						break;
					case DrawingGeometryTextAlignType.Center:
						textAlignType = DrawingTextAlignmentType.Center;
						break;
					case DrawingGeometryTextAlignType.Left:
						textAlignType = DrawingTextAlignmentType.Left;
						break;
					case DrawingGeometryTextAlignType.Right:
						textAlignType = DrawingTextAlignmentType.Right;
						break;
					case DrawingGeometryTextAlignType.Letter_Justify:
						textAlignType = DrawingTextAlignmentType.Distributed;
						break;
					case DrawingGeometryTextAlignType.WordJustify:
						textAlignType = DrawingTextAlignmentType.Distributed;
						break;
					default:
						throw new ArgumentOutOfRangeException("textAlignProperty", "textAlignProperty.AlignType");
				}
			}
			return textAlignType;
		}
		/// <summary>
		/// Splitting on both CRLF and a lone CR makes each line its own paragraph with a single
		/// run. Empty lines, such as the middle one in "A\r\n\r\nB", get ApplyEndRunProperties.
		/// </summary>
		static void SetupGeometryText(XlsContentBuilder contentBuilder, OfficeArtShapeContainer shape, ModelShape modelShape) {
			OfficeArtProperties artProperties = shape.ArtProperties;
			string text = artProperties.GetDrawingGeometryText();
			string[] values = text.Split(new string[] { "\r\n", "\r" }, StringSplitOptions.None);
			foreach (string value in values) {
				DrawingTextParagraph paragraph = new DrawingTextParagraph(contentBuilder.DocumentModel);
				DrawingTextRun run = new DrawingTextRun(contentBuilder.DocumentModel);
				run.Text = value;
				paragraph.Runs.Add(run);
				modelShape.TextProperties.Paragraphs.Add(paragraph);
				paragraph.ApplyParagraphProperties = true;
				if (string.IsNullOrEmpty(run.Text)) {
					paragraph.ApplyEndRunProperties = true;
				}
			}
			// The last paragraph applies end-run properties whatever its text.
			if (modelShape.TextProperties.Paragraphs.Count > 0)
				modelShape.TextProperties.Paragraphs[modelShape.TextProperties.Paragraphs.Count - 1].ApplyEndRunProperties = true;
		}
		/// <summary>
		/// Uses the same test that guards SetupTextPropertiesFromVmlProperties: a font must be set
		/// and the text must be non-empty, otherwise that method adds nothing.
		/// </summary>
		public static bool HasVmlShapeText(VmlShape vmlShape) {
			VmlTextBox textBox = vmlShape.TextBox;
			return textBox.HasFont && !string.IsNullOrEmpty(textBox.Text);
		}
		public static void SetupTextPropertiesFromVmlProperties(TextProperties textProperties, VmlShape vmlShape) {
			VmlTextBox textBox = vmlShape.TextBox;
			if (textBox.HasFont && !string.IsNullOrEmpty(textBox.Text)) {
				DrawingTextBodyProperties bodyProperties = textProperties.BodyProperties;
				// Text-box margins are taken only in Auto inset mode; in any other mode the body
				// keeps its current inset.
				if (vmlShape.InsetMode == VmlInsetMode.Auto)
					SetupInset(bodyProperties, textBox);
				SetupAnchor(bodyProperties, vmlShape);
				string text = textBox.Text;
				// Only CRLF separates paragraphs here, unlike geometry text, so a lone CR stays
				// inside a run. For example, "A\r\nB" gives two paragraphs whose runs are both
				// styled from the text box, and only the second applies end-run properties.
				string[] values = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
				for (int i = 0; i < values.Length; i++) {
					string value = values[i];
					DrawingTextParagraph paragraph = new DrawingTextParagraph(textProperties.DocumentModel);
					DrawingTextRun run = new DrawingTextRun(textProperties.DocumentModel);
					SetupCharacterProperties(run.RunProperties, textBox);
					run.Text = value;
					paragraph.Runs.Add(run);
					paragraph.ApplyParagraphProperties = true;
					SetupTextAlignment(paragraph.ParagraphProperties, textBox.TextAlign);
					SetupTextDirection(paragraph.ParagraphProperties, textBox.TextDirection);
					if (i == values.Length - 1)
						paragraph.ApplyEndRunProperties = true;
					textProperties.Paragraphs.Add(paragraph);
				}
			}
		}
		static void SetupTextDirection(DrawingTextParagraphProperties paragraphProperties, XlReadingOrder direction) {
			paragraphProperties.RightToLeft = direction == XlReadingOrder.RightToLeft;
		}
		/// <summary>
		/// The font size is scaled by 100 and rounded, so 10.5 becomes 1050. The setters sit
		/// between BeginUpdate and EndUpdate, and EndUpdate is in finally so it runs even if a
		/// setter throws.
		/// </summary>
		static void SetupCharacterProperties(DrawingTextCharacterProperties characterProperties, VmlTextBox vmlTextBox) {
			characterProperties.BeginUpdate();
			try {
				characterProperties.FontSize = (int)Math.Round(vmlTextBox.FontSize * 100f);
				characterProperties.Bold = vmlTextBox.FontBold;
				characterProperties.Italic = vmlTextBox.FontItalic;
				characterProperties.Underline = vmlTextBox.FontUnderline ? DrawingTextUnderlineType.Single : DrawingTextUnderlineType.None;
				characterProperties.Strikethrough = vmlTextBox.FontStrikethrough ? DrawingTextStrikeType.Single : DrawingTextStrikeType.None;
				characterProperties.Latin.Typeface = vmlTextBox.FontFace;
				DrawingSolidFill solidFill = DrawingSolidFill.Create(characterProperties.DocumentModel, vmlTextBox.FontColor);
				characterProperties.Fill = solidFill;
			}
			finally {
				characterProperties.EndUpdate();
			}
		}
		/// <summary>
		/// Copies the VML margins as they are, without the EMU conversion that the OfficeArt
		/// overload applies.
		/// </summary>
		static void SetupInset(DrawingTextBodyProperties bodyProperties, VmlTextBox vmlTextBox) {
			bodyProperties.Inset.Left = vmlTextBox.Inset.LeftMargin;
			bodyProperties.Inset.Top = vmlTextBox.Inset.TopMargin;
			bodyProperties.Inset.Right = vmlTextBox.Inset.RightMargin;
			bodyProperties.Inset.Bottom = vmlTextBox.Inset.BottomMargin;
		}
		/// <summary>
		/// Shapes without client data anchor at the top. Otherwise the client data's vertical
		/// alignment goes through SetupAnchorCore, which throws on unknown values.
		/// </summary>
		static void SetupAnchor(DrawingTextBodyProperties bodyProperties, VmlShape vmlShape) {
			if (!vmlShape.HasClientData)
				bodyProperties.Anchor = DrawingTextAnchoringType.Top;
			// Runs only when client data is present, so the Top default set just above is
			// kept.
			else
				SetupAnchorCore(bodyProperties, vmlShape.ClientData.TextVAlign);
		}
	}
	#endregion ModelShapeTextHelper
}
