/*
 * Lays out a plain string as rich text for one cell, taking font, wrapping, alignment and rotation
 * from the cell's format. CreateRichTextContent stores this per-call state on the calculator,
 * picks the line bounds controller for the rotation, and then measures and formats the text. The
 * finally block always runs Reset, so the state is cleared even when layout throws and one
 * instance can serve successive cells.
 */
using System;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;

namespace CYMENEX.SyvoRia.Layout {
	public class TextAsRichTextCalculator : RichTextCalculatorBase {
		public TextAsRichTextCalculator(DocumentModel documentModel, float scaleFactor, ILayoutUnitManager layoutUnitManager, ISpreadsheetWordBreakProvider wordBreakProvider) 
			: base(documentModel, scaleFactor, layoutUnitManager, wordBreakProvider) {
		}
		LayoutCellFont CellFont { get; set; }
		protected override void SetupRunFromFont(MeasuredRun run, RunFontInfo runFontInfo, bool hasFontProperties) {
			// Every run gets the cell's single font and colour, whatever font information the run
			// itself carries.
			run.Font = CreateRunFontInfoFromLayoutFont(CellFont);
			run.FontInfo = GetFontInfoCore(run.Font);
			run.Color = CellFont.Color;
		}
		public RichTextContent CreateRichTextContent(string text, Rectangle textBounds, Size cellSize, LayoutCellFont actualCellFont, LayoutCellAlignment actualCellAlignment) {
			Size scaledTextAreaSize = ScaleTextAreaSize(textBounds.Size);
			CellFont = actualCellFont;
			WrapText = actualCellAlignment.WrapText;
			HorizontalAlignment = actualCellAlignment.Horizontal;
			VerticalAlignment = actualCellAlignment.Vertical;
			TextRotation = GetTextRotation(actualCellAlignment.TextRotation);
			LineBoundsController = RichTextLineBoundsController.Create(TextRotation);
			CorrectedTextCenterX = CalculateCorrectedTextCenter(textBounds, cellSize);
			try {
				MeasureContent(text);
				FormatCellCore(scaledTextAreaSize);
				// Only the general rotated controller needs its lines transformed by the angle
				// afterwards; the 90 and -90 controllers already lay out in the rotated frame.
				if (LineBoundsController is RotatedRichTextLineBoundsController)
					TextLines.Transform(TextRotation);
				RichTextContent content = new RichTextContent();
				SetupRichTextContent(content);
				// Content with no parts has nothing to draw, so null is returned instead of an
				// empty object.
				if (content.Parts.Count <= 0)
					return null;
				CorrectVerticalPlacement(content, scaledTextAreaSize, VerticalAlignment);
				return content;
			}
			finally {
				Reset();
			}
		}
		protected override bool SetupJustifyAlignedRichTextContent(RichTextContent richTextContent) {
			bool result = base.SetupJustifyAlignedRichTextContent(richTextContent);
			// On failure the partly built parts are discarded, so no incomplete justified layout
			// remains in the content.
			if (!result)
				richTextContent.Parts.Clear();
			return result;
		}
		protected override void Reset() {
			base.Reset();
			CellFont = null;
			LineBoundsController = null;
		}
	}
}
