/*
 * Lays out the rich text of one header or footer section for printing. CreateRichTextContent sets
 * the scale and alignment, then builds the runs and the combined text in MeasureContent. It lets
 * the base class wrap and format that text to the text area, copies the result into a
 * RichTextContent, aligns it vertically and finally clears the per-call state. A picture is
 * represented by a one-character placeholder run whose index is held in pictureRunIndex. The
 * overrides treat that run as a box sized by pictureRect, and the largest descent of the text
 * beside it sets where the picture sits on the line.
 */
using System.Drawing;
using Export = CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Printing;
using CYMENEX.Office.Drawing.Internal;
using CYMENEX.Office.Drawing;
using System.Collections.Generic;
using System.Text;
using System;
using CYMENEX.Formats.Fonts;

namespace CYMENEX.SyvoRia.TileLayout.Print;

public class PrintingHeaderFooterRichTextCalculator : RichTextCalculatorBase
{

	#region Properties

	public int PicturePartIndex { get; private set; }
	public new float ScaleFactor { get { return base.ScaleFactor; } protected set { base.ScaleFactor = value; } }
	#endregion

	private Rectangle pictureRect = Rectangle.Empty;
	private float maxDescent = 0;
	private int pictureRunIndex = -1;

	public PrintingHeaderFooterRichTextCalculator(DocumentModel documentModel, ILayoutUnitManager layoutUnitManager)
		: base(documentModel, 1.0f, layoutUnitManager, DocumentModel.WordBreakProvider)
	{
		LineBoundsController = new HorizontalRichTextLineBoundsController();
	}

	/// <summary>
	/// Creates a rich text content for the specified header or
	/// footer line.
	/// </summary>
	/// <param name="item">The header or footer part that represents
	/// a line formatted header/footer string.</param>
	/// <param name="textAreaSize">The size of the text area in the shape.</param>
	/// <param name="pageIndex">The zero-based index of the page on which
	/// the text will be printed.</param>
	/// <param name="totalPagesCount">The total number of pages to print.
	/// </param>
	/// <param name="horizontalAlignment">The horizontal alignment mode.
	/// </param>
	/// <param name="verticalAlignment">The vertical alignment mode.</param>
	/// <param name="scaleFactor">The scale factor of the parent sheet.</param>
	public RichTextContent CreateRichTextContent(HeaderFooterLayoutItemPart item, Size textAreaSize, int pageIndex,
		int totalPagesCount, Export.XlHorizontalAlignment horizontalAlignment,
		Export.XlVerticalAlignment verticalAlignment, float scaleFactor, InternalSheetBase sheet)
	{
		// The scale factor is set before MeasureContent because the scaled font lookup in
		// GetFontInfo reads it.
		ScaleFactor = scaleFactor;
		WrapText = true;
		HorizontalAlignment = horizontalAlignment;
		try
		{
			MeasureContent(item, pageIndex, totalPagesCount, sheet);
			FormatCellCore(textAreaSize);
			RichTextContent result = new RichTextContent();
			SetupRichTextContent(result);
			CorrectVerticalPlacement(result, textAreaSize, verticalAlignment);
			return result;
		}
		finally
		{
			// Reset runs in finally so that picture state from this call, even a failed one, does
			// not reach the next call on the same instance.
			Reset();
		}
	}

	protected override void Reset()
	{
		base.Reset();
		pictureRunIndex = -1;
		pictureRect = Rectangle.Empty;
		maxDescent = 0f;
	}

	protected override int SplitRun(MeasuredRun run, int currentIndex, int columnWidth)
	{
		// A picture run is never split. At the start of a line it takes its single placeholder
		// character (currentIndex + 1); anywhere else the split point stays at currentIndex.
		if (IsPictureRun(run))
			return (StartLineIndex == currentIndex) ? currentIndex + 1 : currentIndex;
		else
			return base.SplitRun(run, currentIndex, columnWidth);
	}

	protected override RowHeightInfo GetRowHeight(MeasuredRun run)
	{
		if (IsPictureRun(run))
			return new RowHeightInfo(pictureRect.Bottom, pictureRect.Height);
		else
			return base.GetRowHeight(run);
	}

	protected override void MeasureLine(RichTextLine textLine, string content, int startIndex, MeasuredRun run)
	{
		if (IsPictureRun(run))
		{
			// The box has the size of pictureRect, but the line grows by pictureRect.Right, so the
			// picture's left offset is counted in the width too.
			RectangleF bounds = LineBoundsController.GetBoxBounds(pictureRect.Size);
			RichTextBoxInfo boxInfo = new RichTextBoxInfo(RichTextBoxType.Picture, bounds, string.Empty, run.RunIndex);
			textLine.Boxes.Add(boxInfo);
			LineBoundsController.AppendWidth(new Size(pictureRect.Right, 0));
		}
		else
			base.MeasureLine(textLine, content, startIndex, run);
	}

	protected override void OffsetBoxes(List<RichTextBoxInfo> boxes, RectangleF bounds, PointF lineOffset)
	{
		// The descent is computed before the base class offsets the boxes, and only on a line that
		// holds the picture, because the picture's ascent and baseline read it.
		if (pictureRunIndex >= 0 && HasPictureBox(boxes))
			maxDescent = CalcMaxDescent(boxes);
		base.OffsetBoxes(boxes, bounds, lineOffset);
	}

	protected override float CalculateAscent(MeasuredRun run)
	{
		if (IsPictureRun(run))
			return CalculateAscentCore(run);
		else
			return base.CalculateAscent(run);
	}

	protected override float CalculateBaseline(MeasuredRun run)
	{
		if (IsPictureRun(run))
			return CalculateAscentCore(run);
		else
			return base.CalculateBaseline(run);
	}

	/// <summary>
	/// Example: a picture bottom of 40 beside text whose largest descent is 6 gives 40 - 3 = 37.
	/// </summary>
	private float CalculateAscentCore(MeasuredRun run)
	{
		return pictureRect.Bottom - maxDescent / 2.0f;
	}

	protected override float CalculateVerticalOffset(RichTextBoxInfo box, float ascentsDelta)
	{
		if (IsPictureRun(box.RunIndex))
			return ascentsDelta;
		else
			return base.CalculateVerticalOffset(box, ascentsDelta);
	}

	protected override RectangleF CorrectCellBounds(Rectangle cellBounds)
	{
		return (RectangleF)cellBounds;
	}

	protected override float CorrectTextCenterX(int textCenterX)
	{
		return textCenterX;
	}

	protected override bool ShouldProcessUnderlines()
	{
		return true;
	}

	protected override bool HasUnderline(RichTextBoxInfo box)
	{
		if (box.Type == RichTextBoxType.Picture)
			return true;
		return Runs[box.RunIndex].FontInfo.Underline;
	}

	protected override FontInfo GetFontInfo(MeasuredRun run)
	{
		FontInfo fontInfo = run.FontInfo;
		if (fontInfo == null)
			return null;
		if (!fontInfo.Underline)
			return fontInfo;
		// underline fonts only affect the page preview output.
		int fontIndex = FontCache.CalcNormalFontIndex(
			fontInfo.Name,
			(int)Math.Round(fontInfo.Size * 2f),
			fontInfo.Bold,
			fontInfo.Italic,
			fontInfo.Strikeout,
			false,
			fontInfo.TextRotation);
		return FontCache[fontIndex];
	}

	#region Helpers

	private bool HasPictureBox(List<RichTextBoxInfo> boxes)
	{
		for (int i = 0; i < boxes.Count; i++)
			if (boxes[i].Type == RichTextBoxType.Picture)
				return true;
		return false;
	}

	private float CalcMaxDescent(List<RichTextBoxInfo> boxes)
	{
		// Picture boxes are skipped, so a line that holds only a picture gives 0.
		float result = 0f;
		for (int i = 0; i < boxes.Count; i++)
		{
			RichTextBoxInfo box = boxes[i];
			if (box.Type == RichTextBoxType.Picture)
				continue;
			FontInfo fontInfo = Runs[box.RunIndex].FontInfo;
			result = Math.Max(result, fontInfo.Descent);
		}
		return result;
	}

	private bool IsPictureRun(MeasuredRun run)
	{
		return IsPictureRun(run.RunIndex);
	}

	private bool IsPictureRun(int runIndex)
	{
		return runIndex == pictureRunIndex;
	}

	protected override void AddBox(RichTextContent richTextContent, RichTextBoxInfo box, PointF offset, int lineIndex)
	{
		// Parts.Count is read before the base call, so PicturePartIndex points at the position
		// that a part added by that call would take.
		if (IsPictureRun(box.RunIndex))
			PicturePartIndex = richTextContent.Parts.Count;
		base.AddBox(richTextContent, box, offset, lineIndex);
	}
	#endregion

	#region MeasureContent

	private void MeasureContent(HeaderFooterLayoutItemPart part, int pageIndex, int totalPagesCount, InternalSheetBase sheet)
	{
		// Picture runs without a picture box are dropped, and startIndex and runIndex advance only
		// for the runs that are kept. Each run therefore starts in Text where the previous one
		// ended. Example: runs "Page " and "3" start at 0 and 5.
		int startIndex = 0;
		int runIndex = 0;
		string fullText = string.Empty;
		StringBuilder result = new StringBuilder();
		List<HeaderFooterTextRun> textRuns = part.TextRuns;
		int count = textRuns.Count;
		for (int i = 0; i < count; i++)
		{
			HeaderFooterTextRun hfTextRun = textRuns[i];
			if (hfTextRun.IsPictureRun && part.PictureBox == null)
				continue;
			string phisicalString;
			MeasuredRun run;
			if (hfTextRun.IsPictureRun)
			{
				// A one-character placeholder holds the picture's place in Text; the run has the
				// width of pictureRect and no font.
				phisicalString = "G";
				SetPictureSize(part.PictureBox);
				run = new MeasuredRun(startIndex, phisicalString.Length, pictureRect.Width, null, null, runIndex);
				pictureRunIndex = run.RunIndex;
			}
			else
			{
				phisicalString = hfTextRun.GetPlainText(sheet, result, pageIndex, totalPagesCount);
				RunFontInfo runFontInfo = hfTextRun.GetRunFontInfo(DocumentModel);
				FontInfo fontInfo = GetFontInfo(hfTextRun.FontInfo, phisicalString);
				run = new MeasuredRun(startIndex, phisicalString.Length, runIndex);
				run.FontInfo = fontInfo;
				run.Font = runFontInfo;
				SetupRunFromFont(run, runFontInfo, true);
			}
			fullText += phisicalString;
			startIndex += phisicalString.Length;
			runIndex++;
			Runs.Add(run);
		}
		Text = fullText;
	}

	private FontInfo GetFontInfo(FontInfo fontInfo, string text)
	{
		// A scaled font is looked up only when the scale is not 1 and the text is non-empty. The
		// scaled point size is converted to font units, doubled and truncated, and the original
		// font is kept when the cache returns -1.
		if (ScaleFactor != 1f && !string.IsNullOrEmpty(text))
		{
			float size = FontCache.UnitConverter.PointsToFontUnitsF(fontInfo.SizeInPoints * ScaleFactor) * 2f;
			int textRotation = DocumentModel.UnitConverter.ModelUnitsToDegree(fontInfo.TextRotation);
			int fontIndex = FontCache.CalcNormalFontIndex(fontInfo.Name, (int)size, fontInfo.Bold, fontInfo.Italic, fontInfo.Strikeout, fontInfo.Underline, textRotation);
			if (fontIndex != -1)
				fontInfo = FontCache[fontIndex];
		}
		return fontInfo;
	}

	private void SetPictureSize(HeaderFooterPictureBox pictureBox)
	{
		RectangleF bounds = pictureBox.ImageBounds;
		SizeF clipSize = pictureBox.ClipSize;
		// Left and top are the rounded origin of the image bounds, which is negative after a left
		// or top crop; the width and height run from there to the rounded clip size. Example: X =
		// -10 with a clip width of 100 gives left -10 and width 110.
		int left = Round(bounds.X);
		int top = Round(bounds.Y);
		int width = Round(clipSize.Width) - left;
		int height = Round(clipSize.Height) - top;
		pictureRect = new Rectangle(left, top, width, height);
	}

	private int Round(float value)
	{
		return (int)Math.Round(value);
	}
	#endregion

	#region SetupRunFromFont

	protected override void SetupRunFromFont(MeasuredRun run, RunFontInfo font, bool hasFontProperties)
	{
		run.Color = GetColor(font);
	}
	#endregion
}
