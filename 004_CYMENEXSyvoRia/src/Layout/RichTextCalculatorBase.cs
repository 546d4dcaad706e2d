/*
 * Turns measured rich-text runs into lines of positioned boxes and then into RichTextContent
 * parts. FormatCellCore walks the text lines and cuts each run's slice into text and separator
 * boxes with MeasureLine. It sizes each line from its tallest ascent plus deepest descent, aligns
 * the boxes on one baseline, trims trailing spaces, and lets LineBoundsController move to the next
 * line. SetupRichTextContent then offsets each line for alignment, or spreads boxes for justify
 * and distributed alignment, and emits the parts; the placement helpers shift the finished content
 * within the cell. Sizes are multiplied by ScaleFactor on the way in and divided by it for
 * UnscaledSize, and TextLines plus the controller hold per-cell state that Reset clears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout
{
    #region RichTextCalculatorBase (abstract class)
    public abstract class RichTextCalculatorBase : RichTextMeasurerBase
    {
        #region Fields
        float scaleFactor;
        #endregion

        #region Properties
        /// <summary>
        /// Chooses how widths, offsets and bounds map onto the line direction. It must be set
        /// before any formatting or placement method runs, because they call it without a null
        /// check.
        /// </summary>
        protected RichTextLineBoundsController LineBoundsController { get; set; }
        #endregion

        protected RichTextCalculatorBase(DocumentModel documentModel, float scaleFactor, ILayoutUnitManager layoutUnitManager, ISpreadsheetWordBreakProvider wordBreakProvider) 
            : base(documentModel, layoutUnitManager, wordBreakProvider) 
        {
            // Created once and reused; Reset clears it between cells instead of replacing it.
            TextLines = new RichTextLines();
            this.scaleFactor = scaleFactor;
        }

        #region Properties
        protected RichTextLines TextLines { get; }
        protected float ScaleFactor { get { return scaleFactor; } set { scaleFactor = value; } }
        protected XlHorizontalAlignment HorizontalAlignment { get; set; }
        protected XlVerticalAlignment VerticalAlignment { get; set; }
        protected int TextRotation { get; set; }
        protected float CorrectedTextCenterX { get; set; }
        #endregion
        
        protected override void SetupRunFromFont(MeasuredRun run, RunFontInfo font, bool hasFontProperties)
        {
            run.FontInfo = GetFontInfoCore(font);
            run.Font = font;
            run.Color = GetColor(font);
        }
        protected FontInfo GetFontInfoCore(RunFontInfo font)
        {
            // Cache sizes are in doubled points after scaling and rounding: size 10.5 at scale
            // 1.25 gives 13.125, which rounds to 13 and is stored as 26.
            int fontSize = (int)Math.Round(font.Size * ScaleFactor) * 2;
            int fontIndex = FontCache.CalcFontIndex(font.Name, fontSize, font.Bold, font.Italic, RunFontInfo.ConvertScript(font.Script), font.StrikeThrough, font.Underline != XlUnderlineType.None, TextRotation);
            return FontCache[fontIndex];
        }
        protected Color GetColor(RunFontInfo runFontInfo)
        {
            return DisplayColorBuilder.CalculateColor(DocumentModel, runFontInfo.ColorIndex, Color.Empty);
        }
        protected RunFontInfo CreateRunFontInfoFromLayoutFont(TileLayout.LayoutCellFont font) => new RunFontInfo()
        {
            Bold = font.Bold,
            Italic = font.Italic,
            Name = font.Name,
            SchemeStyle = font.SchemeStyle,
            Script = font.Script,
            Size = font.Size,
            StrikeThrough = font.StrikeThrough,
            Underline = font.Underline,
        };
        /// <summary>
        /// Converts the model's rotation value to degrees and then to an angle relative to the
        /// horizontal, which ShouldProcessUnderlines and the font cache keys compare against.
        /// </summary>
        protected int GetTextRotation(int rotationInModelUnit)
        {
            int rotationInDegrees = DocumentModel.UnitConverter.ModelUnitsToDegree(rotationInModelUnit);
            return RotatedTextUtils.GetDegreesRelativeHorizon(rotationInDegrees);
        }
		/// <summary>
		/// deltaX starts at -Bounds.X so the content's left edge moves to the cell's origin, and
		/// each alignment adds to that. For Center with a 100-wide scaled cell and 40-wide content,
		/// deltaX gains 30. With textCenterX 60, scale 1 and cell X 10, it gains 60 - 20 - 10 = 30.
		/// Distributed returns before any shift is applied, and Left or other values only move the
		/// content to the origin.
		/// </summary>
		public void CorrectRichTextPlacement(RichTextContent richTextContent, Rectangle cellTextBounds, int textCenterX, XlHorizontalAlignment horizontal)
		{
			RectangleF richTextBounds = richTextContent.Bounds;
			float deltaX = -richTextBounds.X;
			float deltaY = 0;
			RectangleF correctedBounds = CorrectCellBounds(cellTextBounds);
			switch (horizontal)
			{
				case XlHorizontalAlignment.Center:
				case XlHorizontalAlignment.CenterAcrossSelection:
					if (textCenterX > 0)
						deltaX += CorrectTextCenterX(textCenterX) - richTextBounds.Width / 2f - correctedBounds.X;
					else
						deltaX += (correctedBounds.Width - richTextBounds.Width) / 2;
					break;
				case XlHorizontalAlignment.Right:
					deltaX += correctedBounds.Width - richTextBounds.Width;
					break;
				case XlHorizontalAlignment.Distributed:
					return;
			}
			richTextContent.Offset(deltaX, deltaY);
		}
		/// <summary>
		/// deltaY first moves the top of the content to 0. Bottom alignment then adds the free
		/// height, and Center or Distributed add half of it, using only the height of the lines
		/// that fit in the cell. Top and other values keep the content at the top.
		/// </summary>
		protected void CorrectVerticalPlacement(RichTextContent richTextContent, Size correctedCellBounds, XlVerticalAlignment vertical)
        {
            RectangleF richTextBounds = richTextContent.Bounds;
            float deltaX = 0;
            float deltaY = -richTextBounds.Y;
            float placedLinesHeight = GetPlacedLinesHeight(richTextContent, richTextBounds, correctedCellBounds.Height);
            switch (vertical)
            {
                case XlVerticalAlignment.Bottom:
                    deltaY += correctedCellBounds.Height - placedLinesHeight;
                    break;
                case XlVerticalAlignment.Center: 
                case XlVerticalAlignment.Distributed:
                    deltaY += (correctedCellBounds.Height - placedLinesHeight) / 2;
                    break;
            }
            
            richTextContent.Offset(deltaX, deltaY);
        }
		/// <summary>
		/// Every edge is multiplied by the scale factor, so the result is in the same units as the
		/// laid-out content.
		/// </summary>
		protected virtual RectangleF CorrectCellBounds(Rectangle cellBounds)
		{
			return RectangleF.FromLTRB(
				cellBounds.Left * scaleFactor, 
				cellBounds.Top * scaleFactor, 
				cellBounds.Right * scaleFactor, 
				cellBounds.Bottom * scaleFactor);
		}
		protected virtual float CorrectTextCenterX(int textCenterX)
		{
			return textCenterX * scaleFactor;
		}
        /// <summary>
        /// If the content fits, its whole height is used. Otherwise the lines are scanned until one
        /// reaches the available height. For example, with minY 0, line bottoms 12, 24 and 36, and
        /// 30 available, the scan stops at 36, so bottom alignment gives deltaY = 30 - 36 = -6.
        /// </summary>
        float GetPlacedLinesHeight(RichTextContent richTextContent, RectangleF richTextBounds, float availableHeight)
        {
            if (availableHeight >= richTextBounds.Height)
                return richTextBounds.Height;
            float minY = richTextBounds.Y;
            float bottomY = minY;
            for (int i = 0; i < TextLines.Count; i++)
            {
                bottomY = Math.Max(bottomY, TextLines[i].Bounds.Bottom);
                if (availableHeight <= bottomY)
                    break;
            }
            return bottomY - minY;
        }

        protected float CalculateCorrectedTextCenter(Rectangle textBounds, Size cellSize)
		{
			RectangleF correctedBounds = CorrectCellBounds(textBounds);
			// The cell center uses integer halves, so a 101-wide cell gives a center of 50 before
			// scaling.
			PointF center = CorrectPoint(cellSize.Width / 2, cellSize.Height / 2);
			PointF textLocation = CorrectPoint(textBounds.X, textBounds.Y);
			return LineBoundsController.GetCorrectedTextCenterX(center, textLocation);
		}
		protected PointF CorrectPoint(int x, int y)
		{
			return new PointF(x * scaleFactor, y * scaleFactor);
		}

		#region Format
        /// <summary>
        /// CurrentRunIndex carries over between lines because a run can span a line break; the
        /// search for the next line starts at the run that ended the previous one.
        /// </summary>
        protected void FormatCellCore(Size textAreaSize)
        {
            ColumnWidth = LineBoundsController.CalculateColumnWidth(textAreaSize, MaxFontHeight);
            foreach (TextLine textLine in GetTextLines())
            {
                // The line height is the largest ascent plus the largest descent, not the largest
                // row height. For example, runs with em 10 / row 14 and em 16 / row 18 give 16 +
                // max(4, 2) = 20.
                int maxAscent = 0;
                int maxDescent = 0;
                RichTextLine richTextLine = new RichTextLine();
                int startRunIndex = GetRunIndex(CurrentRunIndex, textLine.StartPosition);
                int endRunIndex = GetRunIndex(startRunIndex, textLine.EndPosition);
                for (int i = startRunIndex; i <= endRunIndex; i++)
                {
                    MeasuredRun run = Runs[i];
                    // The run is clipped to the line. Both end positions are inclusive, hence the
                    // +1 in the substring length.
                    int startPosition = Math.Max(textLine.StartPosition, run.StartIndex);
                    int endPosition = Math.Min(run.StartIndex + run.Length - 1, textLine.EndPosition);

                    RowHeightInfo rowHeight = GetRowHeight(run);
                    maxAscent = Math.Max(maxAscent, rowHeight.EmHeight);
                    maxDescent = Math.Max(maxDescent, rowHeight.RowHeight - rowHeight.EmHeight);

                    string lineContent = Text.Substring(startPosition, endPosition - startPosition + 1);
                    MeasureLine(richTextLine, lineContent, startPosition, run);
                }
                FormatLine(richTextLine, LineBoundsController.GetLineBounds(maxAscent + maxDescent));
                LineBoundsController.StartNextLine(richTextLine.Bounds);
                TextLines.Add(richTextLine);
                CurrentRunIndex = endRunIndex;
            }
        }
        /// <summary>
        /// The font height is scaled and truncated to int before it is converted to layout units,
        /// using the row-height calculator when one exists and the document converter otherwise.
        /// </summary>
        protected virtual RowHeightInfo GetRowHeight(MeasuredRun run)
        {
            RowHeightInfo rowHeight = DocumentModel.RowHeightCalculator.CalculateFontHeight(run.Font);
            if (LayoutUnitManager.RowHeightCalculator == null)
                return new RowHeightInfo(LayoutUnitManager.ToDocumentLayoutUnitConverter.ToLayoutUnits((int)(rowHeight.RowHeight * ScaleFactor)), LayoutUnitManager.ToDocumentLayoutUnitConverter.ToLayoutUnits((int)(rowHeight.EmHeight * ScaleFactor)));
            else
                return new RowHeightInfo(
                    LayoutUnitManager.RowHeightCalculator.ModelToLayout((int)(rowHeight.RowHeight * ScaleFactor)),
                    LayoutUnitManager.RowHeightCalculator.ModelToLayout((int)(rowHeight.EmHeight * ScaleFactor)));
        }
		protected override void Reset()
		{
			base.Reset();
			LineBoundsController?.Reset();
            TextRotation = 0;
			TextLines.Clear();
		}
        #endregion
        #region Measure
        /// <summary>
        /// Iterating by text element keeps surrogate pairs and combining sequences whole. Runs of
        /// ordinary text merge into one box, while each space, line feed, dash or non-breaking
        /// space gets its own box. For example, "ab cd" at index 5 yields text (5,2), space (7,1)
        /// and text (8,2). startIndex must be an absolute position in Text, because the measurer
        /// and Substring use it directly.
        /// </summary>
        protected virtual void MeasureLine(RichTextLine textLine, string content, int startIndex, MeasuredRun run)
        {
            TextElementEnumerator e = StringInfo.GetTextElementEnumerator(content);
            int currentItemLength = 0;
            while (e.MoveNext())
            {
                string textElement = (string)e.GetTextElement();
                RichTextBoxType boxType = GetBoxType(textElement);
                if (boxType == RichTextBoxType.Text)
                {
                    currentItemLength += textElement.Length;
                    continue;
                }
                // Pending text is flushed before the separator box, so boxes stay in text order.
                if (currentItemLength > 0)
                {
                    AddTextInfo(startIndex, currentItemLength, textLine, run);
                    startIndex += currentItemLength;
                    currentItemLength = 0;

                }
                AddNonTextInfo(textElement, startIndex, textElement.Length, textLine, boxType, run);
                startIndex += textElement.Length;
            }

            if (currentItemLength > 0)
                AddTextInfo(startIndex, currentItemLength, textLine, run);
        }
        void AddTextInfo(int startIndex, int length, RichTextLine textLine, MeasuredRun run)
        {
            Size itemSize = TextMeasurer.MeasureString(startIndex, length, run.FontInfo);
            textLine.Boxes.Add(new RichTextBoxInfo(RichTextBoxType.Text, LineBoundsController.GetBoxBounds(itemSize), Text.Substring(startIndex, length), run.RunIndex));
            LineBoundsController.AppendWidth(itemSize);
        }
        /// <summary>
        /// A line feed adds a box but no width when wrapping, and adds width but no box when not
        /// wrapping; every other separator type adds both.
        /// </summary>
        void AddNonTextInfo(string textElement, int startIndex, int length, RichTextLine textLine, RichTextBoxType boxType, MeasuredRun run)
        {
            Size itemSize = TextMeasurer.MeasureString(startIndex, length, run.FontInfo);
            if (WrapText || boxType != RichTextBoxType.LineFeed)
                textLine.Boxes.Add(new RichTextBoxInfo(boxType, LineBoundsController.GetBoxBounds(itemSize), textElement, run.RunIndex));
            if (!WrapText || boxType != RichTextBoxType.LineFeed)
                LineBoundsController.AppendWidth(itemSize);
        }
        /// <summary>
        /// Boxes are aligned on the baseline before trailing spaces are trimmed, and the line's own
        /// bounds get the controller's offset only when it is non-zero.
        /// </summary>
        void FormatLine(RichTextLine textLine, RectangleF bounds)
        {
            PointF lineOffset = LineBoundsController.GetLineOffset(bounds);
            OffsetBoxes(textLine.Boxes, bounds, lineOffset);
            bounds = RemoveSpaces(textLine.Boxes, bounds);
            textLine.Bounds = lineOffset.IsEmpty ? bounds : RectangleUtils.Offset(bounds, lineOffset.X, lineOffset.Y);
        }
        protected virtual bool ShouldProcessUnderlines()
        {
            return false;
        }
        /// <summary>
        /// Groups each maximal stretch of adjacent underlined boxes so the stretch gets one shared
        /// underline. For example, the flags U, U, N, U form the groups [0..1] and [3].
        /// </summary>
        void ProcessUnderlines(List<RichTextBoxInfo> boxes, RectangleF lineBounds, float maxAscent)
        {
            int i = 0;
            while (i < boxes.Count)
            {
                if (HasUnderline(boxes[i]))
                {
                    int startIndex = i;
                    int length = 1;
                    int j = i + 1;
                    while (j < boxes.Count && HasUnderline(boxes[j]))
                    {
                        j++;
                        length++;
                    }
                    ProcessUnderlinesCore(boxes, lineBounds, startIndex, length, maxAscent);
                    i += length;
                }
                else
                    i++;
            }
        }
        /// <summary>
        /// Thickness and position are averaged by box width, and pictures are ignored. Take widths
        /// 30 and 10, thicknesses 1 and 3, and position 2 with no GDI offset: thickness is
        /// round(60/40 = 1.5) = 2, and the offset is round(140/40 = 3.5) - 2 = 2. The underline is
        /// then drawn 2 below maxAscent with thickness 2. A group made only of pictures gets no
        /// underline.
        /// </summary>
        void ProcessUnderlinesCore(List<RichTextBoxInfo> boxes, RectangleF lineBounds, int startIndex, int count, float maxAscent)
        {
            float totalWidth = 0;
            float withUnderlineThicknessInDouble = 0;
            float totalMetricsOffset = 0;
            float gdiOffset = 0;
            int runtItemsCount = 0;
            for (int i = startIndex; i < startIndex + count; i++)
            {
                RichTextBoxInfo box = boxes[i];
                if (box.Type == RichTextBoxType.Picture)
                    continue;

                FontInfo fontInfo = Runs[box.RunIndex].FontInfo;
                int underlineThickness = fontInfo.UnderlineThickness;
                float width = box.Bounds.Width;
                totalWidth += width;
                withUnderlineThicknessInDouble += width * underlineThickness;
                totalMetricsOffset += width * (underlineThickness + fontInfo.UnderlinePosition);
                gdiOffset += width * GetGdiOffset(fontInfo);
                runtItemsCount++;
            }
            if (runtItemsCount <= 0)
                return;
            int unifiedThickness = Math.Max(1, (int)Math.Round(withUnderlineThicknessInDouble / totalWidth));
            int unifiedPositionOffset = (int)Math.Round((totalMetricsOffset + gdiOffset) / totalWidth) - unifiedThickness;

            for (int i = startIndex; i < startIndex + count; i++)
            {
                RichTextBoxInfo box = boxes[i];
                if (box.Type == RichTextBoxType.Picture)
                    continue;

                RectangleF boxBounds = box.Bounds;
                box.UnderlineBounds = LineBoundsController.GetUnderlineBounds(lineBounds, boxBounds, maxAscent + unifiedPositionOffset, unifiedThickness);
            }
        }
        protected virtual bool HasUnderline(RichTextBoxInfo box)
        {
            return Runs[box.RunIndex].FontInfo.Underline;
        }
        /// <summary>
        /// Each box drops by the gap between the line's largest baseline (from CalcMaxAscent) and
        /// its own font ascent, plus GDI and script offsets. The controller then turns that amount
        /// into a direction-aware offset. Underlines are computed afterwards so they use the moved
        /// box bounds.
        /// </summary>
        protected virtual void OffsetBoxes(List<RichTextBoxInfo> boxes, RectangleF bounds, PointF lineOffset)
        {
            int count = boxes.Count;
            float[] ascents = new float[count];
            float maxAscent = CalcMaxAscent(boxes, ascents);

            for (int i = 0; i < count; i++)
            {
                RichTextBoxInfo box = boxes[i];
                PointF offset = LineBoundsController.CalculateBaselineOffset(bounds, CalculateVerticalOffset(box, maxAscent - ascents[i]));
                box.Offset(offset.X + lineOffset.X, offset.Y + lineOffset.Y);
            }

            if (ShouldProcessUnderlines())
                ProcessUnderlines(boxes, bounds, maxAscent);
        }
        /// <summary>
        /// Trimming only happens when wrapping or right-aligned. Line feeds are skipped over, the
        /// first non-space box stops the loop, and box 0 is never removed. For example, Text,
        /// Space, Space, LineFeed becomes Text, LineFeed, and the line bounds shrink for each
        /// removed space.
        /// </summary>
        RectangleF RemoveSpaces(List<RichTextBoxInfo> boxes, RectangleF bounds)
        {
            if (WrapText || HorizontalAlignment == XlHorizontalAlignment.Right)
            {
                for (int i = boxes.Count - 1; i >= 1; i--) 
                {
                    RichTextBoxInfo box = boxes[i];
                    if (box.Type == RichTextBoxType.LineFeed)
                        continue;
                    if (box.Type != RichTextBoxType.Space)
                        break;
                    bounds = LineBoundsController.RemoveSpaces(bounds, box.Bounds);
                    boxes.RemoveAt(i);
                }
            }
            return bounds;
        }
        protected virtual float CalculateVerticalOffset(RichTextBoxInfo box, float ascentsDelta)
        {
            MeasuredRun run = Runs[box.RunIndex];
            FontInfo fontInfo = run.FontInfo;
            return ascentsDelta + GetGdiOffset(fontInfo) + GetScriptOffset(fontInfo, run.Font.Script);
        }
        /// <summary>
        /// Superscript and subscript shift the box by the font's own vertical offset for that
        /// script; other scripts add nothing.
        /// </summary>
        int GetScriptOffset(FontInfo fontInfo, XlScriptType script)
        {
            switch (script)
            {
                case XlScriptType.Superscript:
                    return fontInfo.SuperscriptOffset.Y;
                case XlScriptType.Subscript:
                    return fontInfo.SubscriptOffset.Y;
                default:
                    return 0;
            } 
        }
        /// <summary>
        /// The justify and distributed spreading is used only for unrotated lines; rotated content
        /// always takes the per-line alignment path.
        /// </summary>
        protected virtual void SetupRichTextContent(RichTextContent richTextContent)
        {
            if (!(LineBoundsController is RotatedRichTextLineBoundsController) && (LineBoundsController.AppliedJustifyAlignment(HorizontalAlignment, VerticalAlignment) || LineBoundsController.AppliedDistributedAlignment(HorizontalAlignment, VerticalAlignment)))
                SetupJustifyAlignedRichTextContent(richTextContent);
            else
                SetupRichTextContentCore(richTextContent);
            richTextContent.UnscaledSize = GetUnscaledSize(richTextContent.Bounds);
        }
        void SetupRichTextContentCore(RichTextContent richTextContent)
        {
            for (int i = 0; i < TextLines.Count; i++)
                SetupRichTextContentCore(richTextContent, TextLines[i], i);
            richTextContent.Bounds = TextLines.Bounds;
        }
        /// <summary>
        /// Boxes after the last non-space box are skipped, so a line of only spaces adds nothing
        /// (the index is -1). ShouldAddBox also drops line feeds and spaces that have no underline
        /// or strikeout to draw.
        /// </summary>
        void SetupRichTextContentCore(RichTextContent richTextContent, RichTextLine textLine, int lineIndex)
        {
            int lastNonSpaceBox = GetLastNonSpaceBox(textLine);
            PointF offset = LineBoundsController.CalculateAlignmentOffset(TextLines.Bounds, textLine.Bounds, HorizontalAlignment, VerticalAlignment);
            for (int i = 0; i <= lastNonSpaceBox; i++)
            {
                RichTextBoxInfo box = textLine.Boxes[i];
                if (ShouldAddBox(box))
                    AddBox(richTextContent, box, offset, lineIndex);
            }
        }
        /// <summary>
        /// Returns whether the content bounds were widened to the full column. In justify mode, the
        /// last line and lines ending in a line feed keep normal alignment.
        /// </summary>
        protected virtual bool SetupJustifyAlignedRichTextContent(RichTextContent richTextContent)
        {
            bool extendTextLineBounds = false;
            float maxSpaceWidth = float.MaxValue;
            bool isJustify = LineBoundsController.AppliedJustifyAlignment(HorizontalAlignment, VerticalAlignment);
            for (int lineIndex = 0; lineIndex < TextLines.Count; lineIndex++)
            {
                RichTextLine textLine = TextLines[lineIndex];
                if (Unaligned(textLine, isJustify, lineIndex == TextLines.Count - 1))
                    SetupRichTextContentCore(richTextContent, textLine, lineIndex);
                else
                {
                    List<int> justifyLineBoxIndices = new List<int>();
                    int spaceCount = CollectJustifyLineBoxes(textLine, justifyLineBoxIndices);
                    if (justifyLineBoxIndices.Count <= 0)
                        continue;
                    float offset;
                    // The spare width is shared equally among gaps. With ColumnWidth 100, a
                    // 70-wide line and boxes a, space, b, space, c, each gap gets 15, so b moves
                    // 15 and c moves 30.
                    if (spaceCount > 0)
                    {
                        extendTextLineBounds = true;
                        maxSpaceWidth = (ColumnWidth - LineBoundsController.CalculateItemWidth(textLine.Bounds.Size, 0)) / spaceCount;
                        offset = 0;
                    }
                    else
                    {
                        // A line with no gaps stays at 0 for justify. For distributed it is
                        // centered on CorrectedTextCenterX, and maxSpaceWidth keeps the smallest
                        // such offset across lines for the content bounds.
                        offset = isJustify ? 0 : CorrectedTextCenterX - LineBoundsController.CalculateItemWidth(textLine.Bounds.Size, 0) / 2;
                        maxSpaceWidth = Math.Min(maxSpaceWidth, offset);
                    }
                    for (int i = 0; i < justifyLineBoxIndices.Count; i++)
                    {
                        RichTextBoxInfo box = textLine.Boxes[justifyLineBoxIndices[i]];
                        // offset accumulates, so each movable box also carries the shifts of the
                        // gaps before it.
                        if (box.CanMove) offset += maxSpaceWidth;
                        AddBox(richTextContent, box, LineBoundsController.CreateOffsetAlongTextLine(offset), lineIndex);
                    }
                }
            }
            richTextContent.Bounds = CalculateJustifyContentBounds(maxSpaceWidth, extendTextLineBounds, isJustify);
            return extendTextLineBounds;
        }
        bool Unaligned(RichTextLine textLine, bool isJustify, bool isLast)
        {
            return isJustify && (isLast || textLine.Boxes[textLine.Boxes.Count - 1].Type == RichTextBoxType.LineFeed);
        }
        /// <summary>
        /// A box is marked movable when one or more skipped boxes come before it. Consecutive
        /// spaces therefore count as one gap, and leading spaces make the first box movable.
        /// </summary>
        int CollectJustifyLineBoxes(RichTextLine textLine, List<int> justifyLineBoxIndices)
        {
            bool canMoveNextItem = false;
            int spaceCount = 0;
            for (int i = 0; i < textLine.Boxes.Count; i++)
            {
                RichTextBoxInfo box = textLine.Boxes[i];
                if (ShouldAddBoxInJustifyLine(box))
                {
                    box.CanMove = canMoveNextItem;
                    justifyLineBoxIndices.Add(i);
                    if (canMoveNextItem) 
                        spaceCount++;
                    canMoveNextItem = false;
                }
                else
                    canMoveNextItem = true;
            }
            return spaceCount;
        }
        /// <summary>
        /// The offset argument is the final maxSpaceWidth. Widened content spans the whole column
        /// along the line, justify keeps the lines' bounds, and distributed shifts them by that
        /// offset.
        /// </summary>
        RectangleF CalculateJustifyContentBounds(float offset, bool extendTextLineBounds, bool isJustify)
        {
            if (extendTextLineBounds)
                return LineBoundsController.CreateItemBoundsFrom(new RectangleF(0, TextLines.Bounds.Y, ColumnWidth, TextLines.Bounds.Height));
            if (isJustify)
                return TextLines.Bounds;
            PointF offsetInTextLine = LineBoundsController.CreateOffsetAlongTextLine(offset);
            return RectangleUtils.Offset(TextLines.Bounds, offsetInTextLine.X, offsetInTextLine.Y);
        }
        /// <summary>
        /// The underline moves by the same offset as the box. Rotated text uses the location stored
        /// on the box, while other text asks the controller for the location derived from the
        /// offset bounds.
        /// </summary>
        protected virtual void AddBox(RichTextContent richTextContent, RichTextBoxInfo box, PointF offset, int lineIndex)
        {
            RectangleF location = RectangleUtils.Offset(box.Bounds, offset.X, offset.Y);
            MeasuredRun measuredRun = Runs[box.RunIndex];
            PointF textLocation = LineBoundsController is RotatedRichTextLineBoundsController ? box.RotatedTextLocation : LineBoundsController.GetTextLocation(location);
            RichTextPart part = new RichTextPart(box.Text, location, GetFontInfo(measuredRun), measuredRun.Color, textLocation);
            part.UnderlineBounds = box.UnderlineBounds.IsEmpty ? RectangleF.Empty : RectangleUtils.Offset(box.UnderlineBounds, offset.X, offset.Y);
            richTextContent.Parts.Add(part);
        }
        protected virtual FontInfo GetFontInfo(MeasuredRun run)
        {
            return run.FontInfo;
        }

        /// <summary>
        /// Reverses the scaling for the stored size; for example, 150 x 30 content at scale 1.5
        /// gives 100 x 20.
        /// </summary>
        protected Size GetUnscaledSize(RectangleF contentBounds)
        {
            if (scaleFactor == 1)
                return Size.Round(contentBounds.Size);
            int unscaledWidth = (int)Math.Round(contentBounds.Width / scaleFactor);
            int unscaledHeight = (int)Math.Round(contentBounds.Height / scaleFactor);
            return new Size(unscaledWidth, unscaledHeight);
        }
        protected int GetLastNonSpaceBox(RichTextLine textLine)
        {
            for (int i = textLine.Boxes.Count - 1; i >= 0; i--)
            {
                if (textLine.Boxes[i].Type != RichTextBoxType.Space)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// A space is emitted only when its font draws an underline or strikeout, so that the line
        /// runs continuously through the gap.
        /// </summary>
        protected bool ShouldAddBox(RichTextBoxInfo box)
        {
            switch (box.Type)
            {
                case RichTextBoxType.Text:
                case RichTextBoxType.Dash:
                case RichTextBoxType.Picture:
                case RichTextBoxType.NonBreakingSpace:
                    return true;
                case RichTextBoxType.Space:
                    FontInfo fontInfo = Runs[box.RunIndex].FontInfo;
                    if (fontInfo == null)
                        return false;
                    return fontInfo.Underline || fontInfo.Strikeout;
                default:
                    return false;
            }
        }
        bool ShouldAddBoxInJustifyLine(RichTextBoxInfo box)
        {
            switch (box.Type)
            {
                case RichTextBoxType.Text:
                case RichTextBoxType.Dash:
                case RichTextBoxType.Picture:
                case RichTextBoxType.NonBreakingSpace:  
                    return true;
                case RichTextBoxType.Space:
                default:
                    return false;
            }
        }
        /// <summary>
        /// Only Windows platform fonts contribute a GDI offset; any other font adds 0.
        /// </summary>
        int GetGdiOffset(FontInfo fontInfo)
        {
            WindowsPlatformFontInfo winFontInfo = fontInfo as WindowsPlatformFontInfo;
            return winFontInfo?.GdiOffset ?? 0;
        }
        /// <summary>
        /// Fills ascents per box, so the array must hold boxes.Count entries. The returned value is
        /// the largest EmHeight from GetRowHeight, not the largest ascent, and it never goes below
        /// 0.
        /// </summary>
        float CalcMaxAscent(List<RichTextBoxInfo> boxes, float[] ascents)
        {
            float result = 0;
            for (int i = 0; i < boxes.Count; i++)
            {
                MeasuredRun run = Runs[boxes[i].RunIndex];
                float ascent = CalculateAscent(run);
                ascents[i] = ascent;
                float baseline = CalculateBaseline(run);
                result = Math.Max(result, baseline);
            }
            return result;
        }
        protected virtual float CalculateAscent(MeasuredRun run)
        {
            return run.FontInfo.Ascent;
        }
        protected virtual float CalculateBaseline(MeasuredRun run)
        {
            return GetRowHeight(run).EmHeight;
        }
        #endregion

        /// <summary>
        /// Only single-character elements can be separators, so surrogate pairs and combined
        /// clusters are always Text. Line feeds are tested before whitespace so they are not
        /// classed as spaces, and whitespace that IsSpace rejects becomes NonBreakingSpace.
        /// </summary>
        RichTextBoxType GetBoxType(string textElement)
        {
            if (textElement.Length == 1)
            {
                char ch = textElement[0];
                if (IsLineFeed(ch))
                    return RichTextBoxType.LineFeed;
                if (Char.IsWhiteSpace(ch)) {
                    if (IsSpace(ch))
                        return RichTextBoxType.Space;
                    return RichTextBoxType.NonBreakingSpace;
                }
                if (IsDash(ch))
                    return RichTextBoxType.Dash;
            }
            return RichTextBoxType.Text;
        }
        /// <summary>
        /// Truncates rather than rounds: 101 x 40 at scale 1.5 gives 151 x 60.
        /// </summary>
        protected Size ScaleTextAreaSize(Size textAreaSize)
        {
            if (scaleFactor == 1f)
                return textAreaSize;
            else
                return new Size(
                    (int)Math.Truncate(textAreaSize.Width * scaleFactor), 
                    (int)Math.Truncate(textAreaSize.Height * scaleFactor));
        }
    }
    #endregion
}
