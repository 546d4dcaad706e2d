/*
 * Holds everything the layout knows about one cell: its value, display and text formats, pivot and
 * painted conditional-formatting data, and twelve boolean flags packed into one uint. Each flag
 * property reads or writes its own bit of packedValues through the PackedValues helpers. CopyFrom
 * takes all of this state from another cell. SetHorizontalAlignment changes the alignment by
 * replacing the display format with an edited clone instead of editing it in place.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.TileLayout
{
    public class LayoutTileCell
    {
        /// <summary>
        /// Each mask is a distinct single bit, with twelve in use out of the 32 a uint offers. A
        /// new flag needs a bit that no other mask uses, or two flags would read and write the same
        /// bit.
        /// </summary>
        const uint MaskHasFormula = 0b_0000_0001;
        const uint MaskHasBindingPicture = 0b_0000_0010;
        const uint MaskHasBindingField = 0b_0000_0100;
        const uint MaskHasCommentIndicator = 0b_0000_1000;
        const uint MaskHasErrorIndicator = 0b_0001_0000;
        const uint MaskHasSparkline = 0b_0010_0000;
        const uint MaskIsMergedCell = 0b_0100_0000;
        const uint MaskLongTextHost = 0b_1000_0000;
        const uint MaskCoveredByLongText = 0b_0001_0000_0000;
        const uint MaskHasRangeFormat = 0b_0010_0000_0000;
        const uint MaskIsPivotButtonCollapsed = 0b_0100_0000_0000;
        const uint MaskHasRichText = 0b_1000_0000_0000;

        /// <summary>
        /// Starts at 0, so every flag is false on a new cell.
        /// </summary>
        uint packedValues;

        LayoutCellTextFormat textFormat;
        PrecalculatedFormatting format;
        PivotLayoutCellInfo pivotLayoutCellInfo;
        LayoutCellConditionalFormattingsInfo paintedCFInfo;
        VariantValue value;

        public PrecalculatedFormatting DisplayFormat { get { return format; } set { format = value; } }
        public LayoutCellTextFormat TextFormat { get { return textFormat; } set { textFormat = value; } }
        public VariantValue Value { get { return value; } set { this.value = value; } }
        public LayoutCellConditionalFormattingsInfo PaintedCFInfo { get { return paintedCFInfo; } set { paintedCFInfo = value; } }
        public PivotLayoutCellInfo PivotLayoutCellInfo { get { return pivotLayoutCellInfo; } set { pivotLayoutCellInfo = value; } }
        /// <summary>
        /// False when no pivot info is attached.
        /// </summary>
        public bool ContainsPivotCollapseButton { get { return PivotLayoutCellInfo?.CollapseButton ?? false; } }

        /// <summary>
        /// True when no painted conditional formatting is attached; otherwise the painted info
        /// decides.
        /// </summary>
        public bool ShowValues { get { return paintedCFInfo == null || paintedCFInfo.ShowValues; } }
        #region Flags
        public bool HasFormula { get { return PackedValues.GetBoolBitValue(packedValues, MaskHasFormula); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasFormula, value); } }
        public bool HasBindingPicture { get { return PackedValues.GetBoolBitValue(packedValues, MaskHasBindingPicture); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasBindingPicture, value); } }
        public bool HasBindingField { get { return PackedValues.GetBoolBitValue(packedValues, MaskHasBindingField); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasBindingField, value); } }
        public bool HasCommentIndicator { get { return PackedValues.GetBoolBitValue(packedValues, MaskHasCommentIndicator); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasCommentIndicator, value); } }
        public bool HasErrorIndicator { get { return PackedValues.GetBoolBitValue(packedValues, MaskHasErrorIndicator); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasErrorIndicator, value); } }
        public bool HasSparkline { get { return PackedValues.GetBoolBitValue(packedValues, MaskHasSparkline); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasSparkline, value); } }
        public bool IsMergedCell { get { return PackedValues.GetBoolBitValue(packedValues, MaskIsMergedCell); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskIsMergedCell, value); } }
        public bool LongTextHost { get { return PackedValues.GetBoolBitValue(packedValues, MaskLongTextHost); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskLongTextHost, value); } }
        public bool CoveredByLongText { get { return PackedValues.GetBoolBitValue(packedValues, MaskCoveredByLongText); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskCoveredByLongText, value); } }
        public bool HasRangeFormat { get { return PackedValues.GetBoolBitValue(packedValues, MaskHasRangeFormat); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasRangeFormat, value); } }
        public bool IsPivotButtonCollapsed { get { return PackedValues.GetBoolBitValue(packedValues, MaskIsPivotButtonCollapsed); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskIsPivotButtonCollapsed, value); } }
        public bool HasRichText { get { return PackedValues.GetBoolBitValue(packedValues, MaskHasRichText); } set { PackedValues.SetBoolBitValue(ref packedValues, MaskHasRichText, value); } }

        #endregion


        /// <summary>
        /// Assigns every field, flags included, directly from the other cell without calling Clone.
        /// Any reference-type data is therefore shared between the two cells afterwards.
        /// </summary>
        public void CopyFrom(LayoutTileCell other)
        {
            this.textFormat = other.textFormat;
            this.format = other.format;
            this.PaintedCFInfo = other.PaintedCFInfo;
            this.pivotLayoutCellInfo = other.pivotLayoutCellInfo;
            this.value = other.value;
            this.packedValues = other.packedValues;
        }

        /// <summary>
        /// Clones the display format and its alignment before changing the horizontal value, so the
        /// objects held before this call are not modified. DisplayFormat must not be null.
        /// </summary>
        public void SetHorizontalAlignment(XlHorizontalAlignment horizontal)
        {
            PrecalculatedFormatting formatting = this.DisplayFormat.Clone();
            LayoutCellAlignment cellAlignment = formatting.Alignment.Clone();
            cellAlignment.SetHorizontal(horizontal);
            formatting.Alignment = cellAlignment;
            this.DisplayFormat = formatting;
        }
    }
}
