/*
 * Builds a cell's display format from its own cell format, its table style and its conditional
 * formats, and computes the text and pivot-button geometry used to draw it. CreateDisplayFormat
 * records in Options which sources apply, then passes them to a DisplayFormatAccumulator along
 * with the sheet, the format index, the table formatting and the conditional format updater. The
 * foreground and bounds methods work from a laid-out CellTextBoxBase: text bounds are inset by
 * padding, shifted for indent according to the indent type, and offset for subscript or
 * superscript. Sheet, Position and Options are shared between calls and overwritten by each one.
 * The foreground methods reach the document model through Sheet, so Initialize or
 * CreateDisplayFormat must set Sheet first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Utils;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Skins;

namespace CYMENEX.SyvoRia.Layout {
    public class DisplayFormatBuilder {
        /// <summary>
        /// Re-initialized only for cells that have conditional formats. Otherwise it keeps the
        /// previous call's inputs while HasConditionalFormat stays false.
        /// </summary>
        readonly ConditionalFormatDisplayFormatUpdater conditionalFormattingsUpdater = new ConditionalFormatDisplayFormatUpdater();
        readonly DisplayFormatOptions options = new DisplayFormatOptions();
        protected Worksheet Sheet { get; set; }
        protected CellPosition Position { get; set; }
        /// <summary>
        /// Any value of -1 or lower means the cell has no format of its own, which is how
        /// InitCellFormatting reads it.
        /// </summary>
        protected int CellFormatIndex { get; set; }
        protected ActualTableStyleCellFormatting TableFormatting { get; set; }
        protected internal DisplayFormatOptions Options { get { return options; } }
        private DocumentModel DocumentModel { get { return Sheet.Workbook; } }
        internal void Initialize(Worksheet sheet) {
            Sheet = sheet;
        }
        /// <summary>
        /// Leaves Options and CellFormatIndex as they are; CreateDisplayFormat clears Options
        /// itself.
        /// </summary>
        public void Clear() {
            Sheet = null;
            TableFormatting = null;
            Position = CellPosition.InvalidValue;
        }
        public DisplayFormat CreateDisplayFormat(Worksheet sheet, CellPosition position, FormatProvider provider) {
            Sheet = sheet;
            Position = position;
            // Clears the previous cell's flags so that a source missing here is not reported as
            // present.
            Options.Clear();
            ICell cell = provider.TryGetCell(Sheet, Position);
            VariantValue cellValue = VariantValue.Empty;
            // With no cell, the value stays Empty and HasFormula and CellValueType keep their
            // cleared values. The format, table and conditional sources are still gathered.
            if (cell != null) {
                InitCellOptions(cell);
                cellValue = cell.Value;
            }
            InitCellFormatting(provider.CellFormatIndex);
            InitTableFormatting(provider.TryGetTable(Sheet));
            // Needs the cell value read above, which is passed to the conditional format updater.
            InitConditionalFormatting(provider.ConditionalFormattingsIndexes, cellValue);
            return CreateDisplayFormat();
        }
        DisplayFormat CreateDisplayFormat() {
            DisplayFormatAccumulator resultFormat = new DisplayFormatAccumulator();
            return resultFormat.CreateDisplayFormat(Sheet, Options, conditionalFormattingsUpdater, CellFormatIndex, TableFormatting);
        }
        void InitCellOptions(ICell cell) {
            Options.HasFormula = cell.HasFormula;
            Options.CellValueType = cell.Value.Type;
        }
        void InitCellFormatting(int cellFormatIndex) {
            CellFormatIndex = cellFormatIndex;
            Options.HasCellFormat = cellFormatIndex > -1;
        }
        /// <summary>
        /// A null table leaves HasTableFormat false; otherwise the style formatting for this exact
        /// position is fetched.
        /// </summary>
        void InitTableFormatting(ITableBase table) {
            if (table == null)
                TableFormatting = null;
            else {
                Options.HasTableFormat = true;
                TableFormatting = table.GetActualCellFormatting(Position);
            }
        }
        private void InitConditionalFormatting(List<int> cfIndexes, VariantValue cellValue) {
            // An empty list leaves the updater untouched and the flag false.
            if (cfIndexes.Count <= 0)
                return;
            conditionalFormattingsUpdater.Init(Sheet, Position, cellValue, cfIndexes);
            Options.HasConditionalFormat = true;
        }
        public CellForegroundDisplayFormat CreateForegroundFormat(Page page, CellTextBoxBase box, ICellErrorTextProvider errorTextProvider, IDocumentModelSkinColorProvider skinColorProvider, bool calculateForEmptyText, bool useScaleFactor) {
            return CreateForegroundFormatCore(page, box, errorTextProvider, skinColorProvider, box.TextIndentType, calculateForEmptyText, useScaleFactor);
        }
        /// <summary>
        /// Works like CreateForegroundFormat except that the Icon indent type is treated as Normal,
        /// so the extra icon indent from ApplyHorizontalAlignmentIcon is not applied.
        /// </summary>
        public CellForegroundDisplayFormat CreateForegroundFormatForWpf(Page page, CellTextBoxBase box, ICellErrorTextProvider errorTextProvider, IDocumentModelSkinColorProvider skinColorProvider, bool calculateForEmptyText, bool useScaleFactor) {
            DisplayTextIndentType indentType = box.TextIndentType;
            if (indentType == DisplayTextIndentType.Icon)
                indentType = DisplayTextIndentType.Normal;
            return CreateForegroundFormatCore(page, box, errorTextProvider, skinColorProvider, indentType, calculateForEmptyText, useScaleFactor);
        }
        CellForegroundDisplayFormat CreateForegroundFormatCore(Page page, CellTextBoxBase box, ICellErrorTextProvider errorTextProvider, IDocumentModelSkinColorProvider skinColorProvider, DisplayTextIndentType indentType, bool calculateForEmptyText, bool useScaleFactor) {
            DisplayFormat boxDisplayFormat = box.DisplayFormat;
            CellForegroundDisplayFormat result = new CellForegroundDisplayFormat();
            DisplayFont font = boxDisplayFormat.Font;
            // Reuses the box's font info when it has one and creates it from the display font
            // otherwise.
            result.FontInfo = box.FontInfo ?? font.CreateFontInfo(DocumentModel);
            // Bounds and diagonal borders are filled in before the cell lookup, so a position with
            // no cell still gets them, along with empty text.
            result.Bounds = CreateTextBounds(page.DocumentLayout, box.GetBounds(page), boxDisplayFormat, indentType, result.FontInfo);
            result.DiagonalBorders = boxDisplayFormat.DiagonalBorders;
            result.DiagonalBorders.ApplySkinColor(skinColorProvider);
            ICell cell = box.FormatProvider.TryGetCell(page.Sheet, box.GetCellPosition(page));
            if (cell == null) {
                result.Text = string.Empty;
                result.TextToMeasure = string.Empty;
                return result;
            }
            // A scale of 1 leaves the available width equal to the bounds width.
            float scaleFactor = useScaleFactor ? page.ScaleFactor : 1;
            // Position must be set before CalculateCellTextProperties, which looks up the
            // hyperlink by it.
            Position = box.GetCellPosition(page);
            CalculateCellTextProperties(result, cell, font, skinColorProvider, errorTextProvider, calculateForEmptyText, scaleFactor);
            return result;
        }
        /// <summary>
        /// Pairs a string measurer for the given font with the width available to the number
        /// format, converted back from page scale.
        /// </summary>
        public static NumberFormatParameters CreateNumberFormatParameters(FontCache fontCache, FontInfo fontInfo, Rectangle textBounds, float scaleFactor) {
            return new NumberFormatParameters(new FontInfoStringMeasurer(fontCache.Measurer, fontInfo), GetAvailableSpaceWidth(textBounds, scaleFactor));
        }
        void CalculateCellTextProperties(CellForegroundDisplayFormat format, ICell cell, DisplayFont font, IDocumentModelSkinColorProvider skinColorProvider, ICellErrorTextProvider errorTextProvider, bool calculateForEmptyText, float scaleFactor) {
            NumberFormatParameters parameters = CreateNumberFormatParameters(DocumentModel.FontCache, format.FontInfo, format.Bounds, scaleFactor);
            NumberFormatResult result = cell.GetFormatResult(parameters);
            string cellText = errorTextProvider.GetCellText(cell, result.Text);
            format.Text = cellText;
            format.IsText = cell.Value.IsText;
            format.TextToMeasure = result.TextToMeasure;
            format.NFAsteriskResult = result.ResultFill.AsteriskPlacement;
            // The text, the text to measure and the asterisk fill are always set. The hyperlink
            // and text color are skipped for empty text unless calculateForEmptyText asks for
            // them.
            if (String.IsNullOrEmpty(cellText) && !calculateForEmptyText)
                return;
            format.Hyperlink = Sheet.Hyperlinks.TryGetHyperlink(Position);
            format.TextColor = font.GetTextColor(skinColorProvider, result.Color);
        }
        /// <summary>
        /// Converts a scaled width back to an unscaled one: 150 at scale 1.5 gives 100, and at
        /// scale 1 the width passes through without rounding.
        /// </summary>
        static int GetAvailableSpaceWidth(Rectangle textBounds, float scaleFactor) {
            return scaleFactor != 1 ? (int)Math.Round((textBounds.Width / scaleFactor)) : textBounds.Width;
        }
        /// <summary>
        /// Returns Rectangle.Empty when the box has no pivot button, or when the button would not
        /// sit strictly inside both the cell bounds and the clip bounds horizontally.
        /// </summary>
        public Rectangle CreateExpandCollapseButtonBounds(Page page, CellTextBoxBase box) {
            if (!box.HasPivotExpandCollapseButton)
                return Rectangle.Empty;
            DisplayFormat format = box.DisplayFormat;
            DisplayAlignment alignment = format.Alignment;
            Rectangle bounds = box.GetBounds(page);
            DocumentLayoutUnitConverter converter = page.DocumentLayout.UnitConverter;
            // A padding of 5 pixels and a button size of 9 pixels are corrected for screen DPI and
            // then converted to layout units.
            int padding = HighDpiUnitCalculator.GetCorrectedSize(5, converter.ScreenDpi);
            int sizeInLayouts = HighDpiUnitCalculator.GetCorrectedSize(9, converter.ScreenDpi);
            int paddingInLayouts = converter.PixelsToLayoutUnits(padding);
            int sizeInLayoutsConverted = converter.PixelsToLayoutUnits(sizeInLayouts);
            int top = GetExpandCollapseButtonTop(bounds, alignment, paddingInLayouts, sizeInLayoutsConverted);
            int left = GetExpandCollapseButtonLeft(page, box, format, bounds, alignment, paddingInLayouts, sizeInLayoutsConverted);
            Rectangle result = new Rectangle(left, top, sizeInLayoutsConverted, sizeInLayoutsConverted);
            Rectangle clipBounds = box.GetClipBounds(page);
            // Only the left and right edges are tested; the vertical position is not checked
            // against either rectangle.
            return (result.Right < clipBounds.Right && result.Right < bounds.Right &&
                    result.Left > clipBounds.Left && result.Left > bounds.Left)
                ? result
                : Rectangle.Empty;
        }
        /// <summary>
        /// Top alignment places the button one padding below the top. Bottom alignment, or Fill
        /// with justified or distributed vertical alignment, places it one padding above the
        /// bottom. Any other case centers it: top 0, height 100 and size 18 give 41.
        /// </summary>
        int GetExpandCollapseButtonTop(Rectangle bounds, DisplayAlignment alignment, int padding, int sizeInLayouts) {
            XlVerticalAlignment verticalAlignment = alignment.InitialVertical;
            if (verticalAlignment == XlVerticalAlignment.Top)
                return bounds.Top + padding;
            if ((verticalAlignment == XlVerticalAlignment.Bottom) || (
                    alignment.InitialHorizontal == XlHorizontalAlignment.Fill &&
                    (verticalAlignment == XlVerticalAlignment.Justify || verticalAlignment == XlVerticalAlignment.Distributed))
               )
                return bounds.Bottom - padding - sizeInLayouts;
            return bounds.Top + (bounds.Height / 2) - sizeInLayouts / 2;
        }
        /// <summary>
        /// Left, distributed, and general alignment with a non-numeric value add the cell indent
        /// after the padding. Justified, filled or wrapped text keeps the button at the padding.
        /// Right alignment, and general alignment with a numeric value, put it just left of the
        /// measured text. Other alignments center the button and the text together.
        /// </summary>
        int GetExpandCollapseButtonLeft(Page page, CellTextBoxBase box, DisplayFormat format, Rectangle bounds, DisplayAlignment alignment, int padding, int sizeInLayouts) {
            int left = bounds.Left + padding;
            DocumentLayout layout = page.DocumentLayout;
            XlHorizontalAlignment horizontalAlignment = alignment.InitialHorizontal;
            XlVerticalAlignment verticalAlignment = alignment.InitialVertical;
            if (horizontalAlignment == XlHorizontalAlignment.Left || horizontalAlignment == XlHorizontalAlignment.Distributed ||
                (horizontalAlignment == XlHorizontalAlignment.General && !box.GetCellValue(page).IsNumeric)) {
                // The indent is built with the Normal type and the default font, whatever the
                // box's indent type is.
                int indent = CellIndentValueBuilder.CreateIndent(layout.UnitConverter, DocumentModel.GetDefaultFontInfo(), alignment.Indent, DisplayTextIndentType.Normal);
                return left + indent;
            }
            if (horizontalAlignment == XlHorizontalAlignment.Justify || horizontalAlignment == XlHorizontalAlignment.Fill ||
                verticalAlignment == XlVerticalAlignment.Justify || verticalAlignment == XlVerticalAlignment.Distributed)
                return left;
            if (alignment.WrapText)
                return left;
            Rectangle textBounds = box.GetTextBounds(page);
            int textWidth = GetCellTextWidth(page, box, format, textBounds);
            if (horizontalAlignment == XlHorizontalAlignment.Right || horizontalAlignment == XlHorizontalAlignment.General)
                return (textBounds.Right - textWidth) - sizeInLayouts - layout.TwoPixelsPadding;
            // Centers the button and the text as one block: a width of 100, a size of 10 and a
            // text width of 40 place the button 25 units from the left edge.
            return bounds.Left + ((bounds.Width - sizeInLayouts - textWidth) / 2);
        }
        int GetCellTextWidth(Page page, CellTextBoxBase box, DisplayFormat format, Rectangle textBounds) {
            // A TextWidth of zero or less means the text has not been measured yet. The measured
            // width is stored on the box so later calls skip measuring.
            int textWidth = box.TextWidth;
            if (textWidth <= 0) {
                ICell cell = Sheet[box.GetCellPosition(page)];
                // Measures at scale 1 with a font built from the display format, independent of
                // any font info cached on the box.
                NumberFormatParameters parameters = CreateNumberFormatParameters(DocumentModel.FontCache, format.Font.CreateFontInfo(DocumentModel), textBounds, 1);
                NumberFormatResult result = cell.GetFormatResult(parameters);
                textWidth = parameters.Measurer.MeasureStringWidth(result.Text);
                box.TextWidth = textWidth;
            }
            return textWidth;
        }
        public Rectangle CreateTextBounds(Page page, CellTextBoxBase box) {
            DisplayFormat boxDisplayFormat = box.DisplayFormat;
            FontInfo fontInfo = boxDisplayFormat.Font.CreateFontInfo(DocumentModel);
            return CreateTextBounds(page.DocumentLayout, box.GetBounds(page), boxDisplayFormat, box.TextIndentType, fontInfo);
        }
        public Rectangle CreateTextBounds(DocumentLayout layout, Rectangle bounds, DisplayFormat displayFormat, DisplayTextIndentType indentType, FontInfo fontInfo) {
            Rectangle result = CreateTextBoundsCore(layout, bounds, displayFormat.Alignment.Horizontal, displayFormat.Alignment.Indent, indentType);
            // The vertical shift for subscript or superscript is added after the horizontal
            // adjustments.
            result.Y += SubscriptSuperscriptOffsetCalculator.CalculateSubscriptOrSuperScriptOffset(fontInfo, displayFormat.Font.Script, displayFormat.Alignment.Vertical);
            return result;
        }
        public Rectangle CreateTextBounds(DocumentLayout layout, Rectangle bounds, XlHorizontalAlignment horizontalAlignment, IActualCellAlignmentInfo actualAlignment, DisplayTextIndentType indentType, IActualRunFontInfo actualFont) {
            Rectangle result = CreateTextBoundsCore(layout, bounds, horizontalAlignment, actualAlignment.Indent, indentType);
            result.Y += SubscriptSuperscriptOffsetCalculator.CalculateSubscriptOrSuperScriptOffset(actualFont, actualAlignment.Vertical);
            return result;
        }
        /// <summary>
        /// Insets by two pixels on the left and four in total, so two on each side. Width never
        /// drops below zero, and a negative indent is treated as zero.
        /// </summary>
        public Rectangle CreateTextBoundsCore(DocumentLayout layout, Rectangle bounds, XlHorizontalAlignment horizontalAlignment, int indent, DisplayTextIndentType indentType) {
            Rectangle result = bounds;
            result.X += layout.TwoPixelsPadding;
            result.Width = Math.Max(0, bounds.Width - layout.FourPixelsPadding);
            return ApplyHorizontalAlignment(layout.DocumentModel, result, horizontalAlignment, Math.Max(0, indent), indentType);
        }
        public Rectangle CreateActualTextBounds(DocumentLayout layout, Rectangle bounds, int textWidth, XlHorizontalAlignment horizontal, IActualCellAlignmentInfo actualAlignment, DisplayTextIndentType indentType, IActualRunFontInfo actualFont) {
            Rectangle textBounds = CreateTextBounds(layout, bounds, horizontal, actualAlignment, indentType, actualFont);
            return GetCorrectedTextBoundsByAlignment(layout, textBounds, textWidth, horizontal);
        }
        /// <summary>
        /// Runs the steps of CreateTextBounds in the opposite direction: it moves left and widens
        /// by the paddings, removes the script offset, and passes the indent negated.
        /// </summary>
        public Rectangle RemoveTextPaddingsAndOffsets(DocumentLayout layout, Rectangle textBounds, DisplayAlignment alignment, DisplayTextIndentType indentType, FontInfo fontInfo, DisplayFormat displayFormat) {
            Rectangle result = textBounds;
            result.X -= layout.TwoPixelsPadding;
            result.Width += layout.FourPixelsPadding;
            result.Y -= SubscriptSuperscriptOffsetCalculator.CalculateSubscriptOrSuperScriptOffset(fontInfo, displayFormat.Font.Script, alignment.Vertical);
            return ApplyHorizontalAlignment(layout.DocumentModel, result, alignment.Horizontal, -Math.Max(0, alignment.Indent), indentType);
        }
        /// <summary>
        /// Narrows the bounds to textWidth and positions them: a width of 100 and a text width of
        /// 40 shift X by 30 for center, by 60 for right, and not at all for other alignments.
        /// </summary>
        public Rectangle GetCorrectedTextBoundsByAlignment(DocumentLayout layout, Rectangle textBounds, int textWidth, XlHorizontalAlignment alignment) {
            Rectangle result = textBounds;
            switch (alignment) {
                case XlHorizontalAlignment.Center:
                case XlHorizontalAlignment.CenterContinuous:
                    result.X += (textBounds.Width - textWidth) / 2;
                    break;
                case XlHorizontalAlignment.Right:
                    result.X += textBounds.Width - textWidth;
                    break;
            }
            result.Width = textWidth;
            return result;
        }
        /// <summary>
        /// The Icon and Pivot indent types get their own rules; every other type uses the Normal
        /// rules.
        /// </summary>
        Rectangle ApplyHorizontalAlignment(DocumentModel documentModel, Rectangle bounds, XlHorizontalAlignment horizontalAlignment, int indent, DisplayTextIndentType indentType) {
            switch (indentType) {
                case DisplayTextIndentType.Pivot:
                    return ApplyHorizontalAlignmentPivot(documentModel, bounds, horizontalAlignment, indent);
                case DisplayTextIndentType.Icon:
                    return ApplyHorizontalAlignmentIcon(documentModel, bounds, horizontalAlignment, indent);
                default:
                    return ApplyHorizontalAlignmentNormal(documentModel, bounds, horizontalAlignment, indent);
            }
        }
        /// <summary>
        /// A zero indent leaves the bounds unchanged. Right alignment narrows by the indent without
        /// moving X, center ignores the indent, and all other alignments shift X right and narrow
        /// by the same amount.
        /// </summary>
        Rectangle ApplyHorizontalAlignmentNormal(DocumentModel documentModel, Rectangle bounds, XlHorizontalAlignment horizontalAlignment, int indent) {
            if (indent == 0)
                return bounds;
            Rectangle result = bounds;
            int deltaIndent = GetIndentValue(documentModel, indent, DisplayTextIndentType.Normal);
            if (horizontalAlignment == XlHorizontalAlignment.Right)
                result.Width -= deltaIndent;
            else if (horizontalAlignment != XlHorizontalAlignment.Center && horizontalAlignment != XlHorizontalAlignment.CenterContinuous) {
                result.X += deltaIndent;
                result.Width -= deltaIndent;
            }
            return result;
        }
        /// <summary>
        /// Right alignment only narrows, and only when the indent is positive. Other alignments use
        /// the Pivot indent value even for a zero indent: center moves X by half of it without
        /// narrowing, and the rest shift and narrow by the full value.
        /// </summary>
        Rectangle ApplyHorizontalAlignmentPivot(DocumentModel documentModel, Rectangle bounds, XlHorizontalAlignment horizontalAlignment, int indent) {
            Rectangle result = bounds;
            if (horizontalAlignment == XlHorizontalAlignment.Right) {
                if (indent > 0)
                    result.Width -= GetIndentValue(documentModel, indent, DisplayTextIndentType.Normal);
            } else {
                int deltaIndent = GetIndentValue(documentModel, indent, DisplayTextIndentType.Pivot);
                if (horizontalAlignment != XlHorizontalAlignment.Center && horizontalAlignment != XlHorizontalAlignment.CenterContinuous) {
                    result.X += deltaIndent;
                    result.Width -= deltaIndent;
                } else {
                    result.X += deltaIndent / 2;
                }
            }

            return result;
        }
        /// <summary>
        /// Right alignment shifts and narrows by the icon's extra indent, then also narrows by a
        /// positive cell indent. Non-center alignments shift and narrow by the Icon indent value.
        /// Center moves X by half the extra indent and narrows by all of it, trimming half from
        /// each side.
        /// </summary>
        Rectangle ApplyHorizontalAlignmentIcon(DocumentModel documentModel, Rectangle bounds, XlHorizontalAlignment horizontalAlignment, int indent) {
            Rectangle result = bounds;
            if (horizontalAlignment == XlHorizontalAlignment.Right) {
                int deltaIndentIcon = ConditionalFormattingIconIndentValueConverter.GetAdditionalIndent(documentModel.LayoutUnitConverter);
                result.X += deltaIndentIcon;
                result.Width -= deltaIndentIcon;
                if (indent > 0)
                    result.Width -= GetIndentValue(documentModel, indent, DisplayTextIndentType.Normal);
            } else {
                if (horizontalAlignment != XlHorizontalAlignment.Center && horizontalAlignment != XlHorizontalAlignment.CenterContinuous) {
                    int deltaIndentIcon = GetIndentValue(documentModel, indent, DisplayTextIndentType.Icon);
                    result.X += deltaIndentIcon;
                    result.Width -= deltaIndentIcon;
                }
                else {
                    int deltaIndentIcon = ConditionalFormattingIconIndentValueConverter.GetAdditionalIndent(documentModel.LayoutUnitConverter);
                    result.X += deltaIndentIcon / 2;
                    result.Width -= deltaIndentIcon;
                }
            }
            return result;
        }
        /// <summary>
        /// Every indent value is derived from the document's default font, not from the cell's
        /// font.
        /// </summary>
        int GetIndentValue(DocumentModel documentModel, int indent, DisplayTextIndentType indentType) {
            return CellIndentValueBuilder.CreateIndent(documentModel.LayoutUnitConverter, documentModel.GetDefaultFontInfo(), indent, indentType);
        }
    }
}
