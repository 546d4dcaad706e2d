/*
 * Links a shape's text to a cell range. The link formula is stored, all existing paragraphs are
 * replaced with a single paragraph, and that paragraph holds one TxLink field. The field shows the
 * first cell's text and copies that cell's font into drawing run properties. When the range has no
 * first cell, it falls back to empty text and the Normal cell style font.
 */
using System;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Import.Xls;

namespace CYMENEX.SyvoRia.Model
{
    public class CreateShapeTextLinkCommand : SpreadsheetModelCommand
	{
		readonly IDrawingTextLink drawingTextLink;
		readonly string textLink;
		readonly CellRangeBase range;

		public CreateShapeTextLinkCommand(IDrawingTextLink drawingTextLink, string textLink, CellRangeBase range)
			: base(drawingTextLink)
		{
			this.drawingTextLink = drawingTextLink;
			this.textLink = textLink;
			this.range = range;
		}

		protected internal override bool Validate()
		{
			// Both a non-empty link formula and a range are needed, because CreateTextField reads
			// the range's first cell.
			return !string.IsNullOrEmpty(textLink) && range != null;
		}

		protected internal override void ExecuteCore()
		{
			drawingTextLink.TextLink = textLink;
			var paragraphs = drawingTextLink.TextProperties.Paragraphs;
			// Existing text is discarded, so after execution the shape holds only the linked
			// field.
			paragraphs.Clear();
			DrawingTextParagraph paragraph = CreateParagraph();
			paragraphs.Add(paragraph);
			paragraph.Runs.Add(CreateTextField());
		}

		DrawingTextParagraph CreateParagraph()
		{
			DrawingTextParagraph paragraph = new DrawingTextParagraph(DocumentModel);
			paragraph.ApplyEndRunProperties = true;
			// FontSize uses the same scale as SetupRunProperties, so 1100 matches an 11-point
			// font.
			paragraph.EndRunProperties.FontSize = 1100;
			return paragraph;
		}

		DrawingTextField CreateTextField()
		{
			DrawingTextField textField = new DrawingTextField(DocumentModel);
			textField.FieldType = "TxLink";
			// Each field gets a fresh identifier.
			textField.FieldId = Guid.NewGuid();

			ICell firstCell = range.GetFirstCellUnsafe() as ICell;
			if (firstCell != null)
			{
				textField.Text = firstCell.Text;
				SetupRunProperties(textField.RunProperties, firstCell.ActualFont);
			}
			else
			{
				textField.Text = string.Empty;
				SetupRunProperties(textField.RunProperties, DocumentModel.StyleSheet.CellStyles.Normal.ActualFont);
			}
			return textField;
		}

		void SetupRunProperties(DrawingTextCharacterProperties properties, IActualRunFontInfo font)
		{
			properties.BeginUpdate();
			try
			{
				int baseline = XlsCharacterPropertiesHelper.ConvertModelScriptTypeToBaseline(font.Script);
				// Baseline is only assigned for a nonzero result, so the drawing default is kept
				// otherwise.
				if (baseline != 0)
					properties.Baseline = baseline;
				properties.Bold = font.Bold;
				properties.Fill = DrawingSolidFill.Create(DocumentModel, GetNonEmptyColor(font.Color));
				// The size is scaled by 100 and truncated; for example, 11 becomes 1100 and 10.5
				// becomes 1050.
				properties.FontSize = (int)(font.Size * 100.0);
				properties.Italic = font.Italic;
				properties.Latin.Typeface = font.Name;
				properties.Strikethrough = font.StrikeThrough ? DrawingTextStrikeType.Single : DrawingTextStrikeType.NoStrike;
				properties.Underline = XlsCharacterPropertiesHelper.ConvertModelUnderlineToDrawingText(font.Underline);
			}
			finally
			{
				properties.EndUpdate();
			}
		}

		Color GetNonEmptyColor(Color color)
		{
			// An empty color is rebuilt with alpha 255 from its own components before it reaches
			// the solid fill.
			if (DXColor.IsEmpty(color))
				color = Color.FromArgb(255, color);
			return color;
		}
	}
}
