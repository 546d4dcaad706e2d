/*
 * Copies a shape's text into a VML text box: all run texts are joined, and when the result is
 * non-empty the inset, reading order and font settings are taken from the first paragraph.
 */
using System;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xls {
	static class ModelShapeExportTextHelper {
		public static void SetupVmlTextProperties(TextProperties textProperties, VmlTextBox vmlTextBox) {
			DrawingTextBodyProperties bodyProperties = textProperties.BodyProperties;
			String text = String.Empty;
			// Runs are concatenated with no separator, so consecutive paragraphs run together,
			// e.g. "Ab" and "Cd" in two paragraphs give "AbCd".
			foreach (var paragraph in textProperties.Paragraphs) {
				foreach (var run in paragraph.Runs)
					text += run.Text;
			}
			vmlTextBox.Text = text;
			if (String.IsNullOrEmpty(text))
				vmlTextBox.HasFont = false;
			else {
				vmlTextBox.HasFont = true;
				// A default inset is not written, leaving the text box's own inset values.
				if (!bodyProperties.Inset.IsDefault)
					SetupInset(bodyProperties, vmlTextBox);
				var firstParagraph = textProperties.Paragraphs.First;
				var paragraphProperties = firstParagraph.ParagraphProperties;
				// The first paragraph may have no runs even when later ones hold the text, which
				// is why GetRunProperties has fallbacks.
				var runProperties = GetRunProperties(firstParagraph);
				SetupTextDirection(paragraphProperties, vmlTextBox);
				SetupFontProperties(runProperties, vmlTextBox);
			}
		}

		static DrawingTextCharacterProperties GetRunProperties(DrawingTextParagraph paragraph) {
			var firstRun = paragraph.Runs.First;
			if (firstRun != null)
				return firstRun.RunProperties;
			// With no runs, end-run properties are used if the paragraph applies them, otherwise
			// the paragraph's default character properties.
			if (paragraph.ApplyEndRunProperties)
				return paragraph.EndRunProperties;
			var paragraphProperties = paragraph.ParagraphProperties;
			return paragraphProperties.DefaultCharacterProperties;
		}
		static void SetupFontProperties(DrawingTextCharacterProperties runProperties, VmlTextBox vmlTextBox) {
			vmlTextBox.FontFace = runProperties.Latin.Typeface;
			// Font size is held in hundredths of a point, so 1100 becomes 11.
			vmlTextBox.FontSize = (int)Math.Round(runProperties.FontSize / 100f);
			vmlTextBox.FontBold = runProperties.Bold;
			vmlTextBox.FontItalic = runProperties.Italic;
			vmlTextBox.FontUnderline = runProperties.Underline != DrawingTextUnderlineType.None;
			vmlTextBox.FontStrikethrough = runProperties.Strikethrough != DrawingTextStrikethroughType.None;
			DrawingSolidFill solidFill = runProperties.Fill as DrawingSolidFill;
			// The color is set only for a solid fill with a non-empty final color; otherwise the
			// text box keeps its existing font color.
			if (solidFill != null && solidFill.Color.FinalColor != System.Drawing.Color.Empty)
				vmlTextBox.FontColor = solidFill.Color.FinalColor;
		}
		static void SetupTextDirection(DrawingTextParagraphProperties paragraphProperties, VmlTextBox vmlTextBox) {
			vmlTextBox.TextDirection = paragraphProperties.RightToLeft ? XlReadingOrder.RightToLeft : XlReadingOrder.LeftToRight;
		}
		static void SetupInset(DrawingTextBodyProperties bodyProperties, VmlTextBox vmlTextBox) {
			vmlTextBox.Inset.LeftMargin = bodyProperties.Inset.Left;
			vmlTextBox.Inset.TopMargin = bodyProperties.Inset.Top;
			vmlTextBox.Inset.RightMargin = bodyProperties.Inset.Right;
			vmlTextBox.Inset.BottomMargin = bodyProperties.Inset.Bottom;
		}
	}
}
