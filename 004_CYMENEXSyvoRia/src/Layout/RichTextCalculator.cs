/*
 * Lays out one spreadsheet cell's rich text as positioned parts, using the cell's layout fonts,
 * wrap flag and alignment. Each public FormatCell overload sets the text rotation and a matching
 * line-bounds controller. The shared FormatCellCore then stores the cell font, the per-run font
 * map and the alignments in properties, which the base class's measuring and line-building steps
 * read back through the overrides here. After the lines are built, rotated lines are transformed,
 * the content is assembled and placed vertically, and a finally block resets all per-call state.
 * The instance can therefore format cells one after another, but calls must not overlap.
 */
using System;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.TileLayout;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout
{
    #region RichTextCalculator (concrete class)
    public class RichTextCalculator : RichTextCalculatorBase
    {
        /// <summary>
        /// Used only by SubstituteFont, which lets the builder choose a replacement font for text
        /// the run's font may not cover.
        /// </summary>
        readonly SubstituteFontBuilder substituteFontBuilder;
        public RichTextCalculator(DocumentModel documentModel, float scaleFactor, SubstituteFontBuilder substituteFontBuilder, ILayoutUnitManager layoutUnitManager, ISpreadsheetWordBreakProvider wordBreakProvider) : base(documentModel, scaleFactor, layoutUnitManager, wordBreakProvider)
        {
            this.substituteFontBuilder = substituteFontBuilder;
        }

        #region Properties
        /// <summary>
        /// Set by FormatCellCore and cleared by Reset. It is the fallback font for any run that has
        /// no entry in RichTextFonts.
        /// </summary>
        LayoutCellFont ActualCellFont { get; set; }
        Dictionary<RunFontInfo, LayoutCellFont> RichTextFonts { get; set; }
        Size TextAreaScaled { get; set; }
        FontInfoSizeCalculator FontSizeCalculator { get; set; }
        #endregion

        /// <summary>
        /// A run takes its own layout font only when it has font properties and RichTextFonts holds
        /// an entry for its RunFontInfo; otherwise the whole-cell font is used. The color always
        /// comes from the chosen layout font, not from the run's color index as in the base method.
        /// </summary>
        protected override void SetupRunFromFont(MeasuredRun run, RunFontInfo runFontInfo, bool hasFontProperties)
        {
            LayoutCellFont cellFont;
            if (!hasFontProperties || !RichTextFonts.TryGetValue(runFontInfo, out cellFont))
                cellFont = ActualCellFont;
            runFontInfo = CreateRunFontInfoFromLayoutFont(cellFont);
            run.FontInfo = GetFontInfoCore(runFontInfo);
            run.Font = runFontInfo;
            run.Color = cellFont.Color;
        }
        protected override FontInfo SubstituteFont(string text, FontInfo fontInfo)
        {
            return substituteFontBuilder.SubstituteFont(fontInfo, text);
        }
        /// <summary>
        /// Runs only when the six-argument FormatCell supplied a size calculator. With ScaleFactor
        /// 2, an 11-point run becomes 22 for the shrink-to-fit check, and it is divided back and
        /// rounded up only when ApplyShrinkToFitAlignment returns true.
        /// </summary>
        protected override void CalculateFontInfoSize()
        {
            if (FontSizeCalculator == null) 
                return;
            if (ScaleFactor != 1f)
            {
                foreach (MeasuredRun run in Runs)
                    run.Font.Size = (int)Math.Round(run.Font.Size * ScaleFactor);
            }
            if (FontSizeCalculator.ApplyShrinkToFitAlignment(Runs, Text, TextAreaScaled.Width, TextRotation, ScaleTextAreaSize))
            {
                if (ScaleFactor != 1f)
                {
                    foreach (MeasuredRun run in Runs)
                        run.Font.Size = Math.Ceiling(run.Font.Size / ScaleFactor);
                }
            }
        }
        /// <summary>
        /// Without wrapping, every run width is accepted, so text never breaks to fit the column.
        /// </summary>
        protected override bool CheckPossibleWidth(int runWidth, int columnWidth)
        {
            if (!WrapText)
                return true;
            return base.CheckPossibleWidth(runWidth, columnWidth);
        }
        /// <summary>
        /// Without wrapping, the line-feed search ends at the text length, so the base search over
        /// Text does not run.
        /// </summary>
        protected override int CalculateLineFeedIndex()
        {
            if (!WrapText)
                return this.Text.Length;
            return base.CalculateLineFeedIndex();
        }
        /// <summary>
        /// Stores the shrink-to-fit calculator before delegating, and Reset clears it afterwards.
        /// The other overloads do not set it, and the rectangle overload clears it.
        /// </summary>
        public RichTextContent FormatCell(FormattedStringItem formattedString, Size textAreaSize, LayoutCellFont actualCellFont, LayoutCellAlignment actualCellAlignment, Dictionary<RunFontInfo, LayoutCellFont> richTextFonts, FontInfoSizeCalculator fontSizeCalculator)
        {
            this.FontSizeCalculator = fontSizeCalculator;
            return FormatCell(formattedString, textAreaSize, actualCellFont, actualCellAlignment, richTextFonts);
        }
        
        /// <summary>
        /// Unlike the size-only overload, this one also computes CorrectedTextCenterX from the text
        /// bounds and cell size. The controller must be created first because the center
        /// calculation calls it. The justify setup reads that center when placing distributed lines
        /// that have no gaps.
        /// </summary>
        public RichTextContent FormatCell(FormattedStringItem formattedString, Rectangle textBounds, Size cellSize, LayoutCellFont actualCellFont, LayoutCellAlignment actualCellAlignment, Dictionary<RunFontInfo, LayoutCellFont> richTextFonts)
        {
            FontSizeCalculator = null;
            TextRotation = GetTextRotation(actualCellAlignment.TextRotation);
            LineBoundsController = RichTextLineBoundsController.Create(TextRotation);
            CorrectedTextCenterX = CalculateCorrectedTextCenter(textBounds, cellSize);
            return FormatCellCore(formattedString, textBounds.Size, actualCellFont, actualCellAlignment, richTextFonts);
        }
        public RichTextContent FormatCell(FormattedStringItem formattedString, Size textAreaSize, LayoutCellFont actualCellFont, LayoutCellAlignment actualCellAlignment, Dictionary<RunFontInfo, LayoutCellFont> richTextFonts)
        {
            TextRotation = GetTextRotation(actualCellAlignment.TextRotation);
            LineBoundsController = RichTextLineBoundsController.Create(TextRotation);
            return FormatCellCore(formattedString, textAreaSize, actualCellFont, actualCellAlignment, richTextFonts);
        }
        RichTextContent FormatCellCore(FormattedStringItem formattedString, Size textAreaSize, LayoutCellFont actualCellFont, LayoutCellAlignment actualCellAlignment, Dictionary<RunFontInfo, LayoutCellFont> richTextFonts)
        {
            // The text area is scaled by ScaleFactor here, so every later width and height
            // comparison is in scaled units.
            TextAreaScaled = ScaleTextAreaSize(textAreaSize);
            ActualCellFont = actualCellFont;
            // A null font map is replaced by an empty one, so SetupRunFromFont can look up fonts
            // without a null check and falls back to ActualCellFont.
            RichTextFonts = richTextFonts ?? new Dictionary<RunFontInfo, LayoutCellFont>();
            WrapText = actualCellAlignment.WrapText;
            HorizontalAlignment = actualCellAlignment.Horizontal;
            VerticalAlignment = actualCellAlignment.Vertical;
            try
            {
                MeasureContent(formattedString);
                FormatCellCore(TextAreaScaled);
                // Lines are laid out unrotated by the rotated controller and transformed by the
                // rotation angle only after all of them are built, before the content parts are
                // created from them.
                if (LineBoundsController is RotatedRichTextLineBoundsController)
                    TextLines.Transform(TextRotation);
                RichTextContent richTextContent = new RichTextContent();
                SetupRichTextContent(richTextContent);
                CorrectVerticalPlacement(richTextContent, TextAreaScaled, VerticalAlignment);
                return richTextContent;
            }
            finally
            {
                // The finally block runs even when measuring throws, so stale fonts, lines and the
                // controller never carry over to the next cell.
                Reset();
            }
        }
        /// <summary>
        /// For rotations of 0 and ±90 degrees, underlines get explicit UnderlineBounds in
        /// ProcessUnderlines. An underlined run is therefore drawn with a font fetched again from
        /// FontCache with the same name, size, style and rotation flags but with the extra boolean
        /// argument set to false.
        /// </summary>
        protected override FontInfo GetFontInfo(MeasuredRun run)
        {
            FontInfo fontInfo = run.FontInfo;
            if (!fontInfo.Underline || !ShouldProcessUnderlines())
                return fontInfo;
            // The size is doubled to match the cache-key convention in GetFontInfoCore; for
            // example, an 11-point font uses 22.
            int italicFontIndex = FontCache.CalcNormalFontIndex(fontInfo.Name, (int)Math.Round(fontInfo.Size * 2), fontInfo.Bold, fontInfo.Italic, fontInfo.Strikeout, false, fontInfo.TextRotation);
            return FontCache[italicFontIndex];
        }
        protected override bool ShouldProcessUnderlines()
        {
            return TextRotation == 0 || TextRotation == 90 ||
                TextRotation == -90;
        }
        /// <summary>
        /// base.Reset runs first because it calls LineBoundsController.Reset; nulling the
        /// controller beforehand would skip that call.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            ActualCellFont = null;
            LineBoundsController = null;
            FontSizeCalculator = null;
        }
    }
    #endregion
}
