/*
 * Holds the alignment used to lay out one cell. Horizontal and vertical alignment, wrap,
 * shrink-to-fit, indent and the initially requested alignments are packed into a single int next
 * to a text rotation. Values arrive either all at once from a cell format through
 * CellFormatUpdate, or only the flagged parts from a differential format through
 * DifferentialFormatUpdate. Finish then resolves the effective Horizontal and Vertical from the
 * value type, number format, rotation and show-formulas mode, while InitialHorizontal and
 * InitialVertical keep the values as set. Clone and Equals work on the packed int and the rotation
 * together.
 */
using CYMENEX.Export.Xl;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout
{
    public class LayoutCellAlignment : IConditionalFormattingPainterAlignment
    {
        /// <summary>
        /// Bit layout: 0–2 horizontal, 3–5 vertical, 6 wrap text, 7 shrink to fit, 8–15 indent,
        /// 16–18 initial horizontal, 19–21 initial vertical.
        /// </summary>
        const int OffsetVertical = 3;
        const int OffsetIndent = 8;
        const int OffsetInitialHorizontal = 16;
        const int OffsetInitialVertical = 19;

        const int MaskHorizontal = 0x0007;
        const int MaskVertical = 0x0038;
        const int MaskWrapText = 0x0040;
        const int MaskShrinkToFit = 0x0080;
        const int MaskIndent = 0xFF00;
        const int MaskInitialHorizontal = 0x70000;
        const int MaskInitialVertical = 0x380000;

        int packedValues;
        int textRotation = 0;

        #region Properties
        /// <summary>
        /// The setter is private; other code changes the effective value through InitialHorizontal,
        /// SetHorizontal or Finish.
        /// </summary>
        public XlHorizontalAlignment Horizontal { get { return (XlHorizontalAlignment)(packedValues & MaskHorizontal); } private set { packedValues &= ~MaskHorizontal; packedValues |= (int)value & MaskHorizontal; } }

        public XlVerticalAlignment Vertical { get { return (XlVerticalAlignment)((packedValues & MaskVertical) >> OffsetVertical); } private set { packedValues &= ~MaskVertical; packedValues |= ((int)value << OffsetVertical) & MaskVertical; } }

        /// <summary>
        /// Setting the initial value also overwrites the effective Horizontal. Later Finish
        /// adjustments start from it, while the initial bits keep the requested value.
        /// </summary>
        public XlHorizontalAlignment InitialHorizontal { get { return (XlHorizontalAlignment)((packedValues & MaskInitialHorizontal) >> OffsetInitialHorizontal); } set { packedValues &= ~MaskInitialHorizontal; packedValues |= ((int)value << OffsetInitialHorizontal) & MaskInitialHorizontal; Horizontal = value; } }

        public XlVerticalAlignment InitialVertical { get { return (XlVerticalAlignment)((packedValues & MaskInitialVertical) >> OffsetInitialVertical); } set { packedValues &= ~MaskInitialVertical; packedValues |= ((int)value << OffsetInitialVertical) & MaskInitialVertical; Vertical = value; } }

        public bool WrapText { get { return GetBooleanValue(MaskWrapText); } set { SetBooleanValue(MaskWrapText, value); } }

        public bool ShrinkToFit { get { return GetBooleanValue(MaskShrinkToFit); } set { SetBooleanValue(MaskShrinkToFit, value); } }

        /// <summary>
        /// The byte fills bits 8–15 exactly, so any indent from 0 to 255 round-trips.
        /// </summary>
        public byte Indent { get { return (byte)((packedValues & MaskIndent) >> OffsetIndent); } set { packedValues &= ~MaskIndent; packedValues |= (value << OffsetIndent) & MaskIndent; } }

        /// <summary>
        /// Gives raw access to all packed bits at once; assigning it replaces every alignment field
        /// except TextRotation.
        /// </summary>
        public int PackedValues { get { return packedValues; } set { packedValues = value; } }

        public int TextRotation { get { return textRotation; } set { textRotation = value; } }
        /// <summary>
        /// Wrapping takes precedence: shrink-to-fit applies only when wrap text is off.
        /// </summary>
        public bool ApplyShrinkToFit { get { return ShrinkToFit && !WrapText; } }
        #endregion

        private bool GetBooleanValue(int mask)
        {
            return (packedValues & mask) != 0;
        }

        private void SetBooleanValue(int mask, bool value)
        {
            if (value)
                packedValues |= mask;
            else
                packedValues &= ~mask;
        }

        /// <summary>
        /// Copies only the parts flagged in sourceFlags. The indent is taken only when the rotation
        /// held before this call is zero, because the rotation flag is applied last. A format that
        /// sets both rotation and indent therefore still gets its indent if the cell was unrotated.
        /// </summary>
        public void DifferentialFormatUpdate(Model.CellAlignmentInfo sourceAlignment, Model.DifferentialFormatFirstFlags sourceFlags)
        {
            if (sourceFlags.ApplyAlignmentHorizontal)
            {
                Horizontal = sourceAlignment.HorizontalAlignment;
                InitialHorizontal = sourceAlignment.HorizontalAlignment;
            }
            if (sourceFlags.ApplyAlignmentVertical)
            {
                Vertical = sourceAlignment.VerticalAlignment;
                InitialVertical = sourceAlignment.VerticalAlignment;
            }
            if (sourceFlags.ApplyAlignmentIndent && TextRotation == 0)
                Indent = sourceAlignment.Indent;
            if (sourceFlags.ApplyAlignmentWrapText)
                WrapText = sourceAlignment.WrapText;
            if (sourceFlags.ApplyAlignmentShrinkToFit)
                ShrinkToFit = sourceAlignment.ShrinkToFit;
            if (sourceFlags.ApplyAlignmentTextRotation)
                TextRotation = sourceAlignment.TextRotation;
        }

        /// <summary>
        /// Copies every alignment field without checking flags; unlike the differential update, the
        /// indent is taken whatever the rotation.
        /// </summary>
        public void CellFormatUpdate(Model.CellAlignmentInfo sourceAlignment)
        {
            Horizontal = sourceAlignment.HorizontalAlignment;
            InitialHorizontal = sourceAlignment.HorizontalAlignment;
            Vertical = sourceAlignment.VerticalAlignment;
            InitialVertical = sourceAlignment.VerticalAlignment;
            Indent = sourceAlignment.Indent;
            WrapText = sourceAlignment.WrapText;
            ShrinkToFit = sourceAlignment.ShrinkToFit;
            TextRotation = sourceAlignment.TextRotation;
        }

        /// <summary>
        /// Does nothing for cells with no value. Fill, Justify and Distributed always lose
        /// shrink-to-fit, even in show-formulas mode. In that mode every cell becomes left/bottom
        /// with no wrap, indent or rotation. Otherwise CenterContinuous and Fill only adjust the
        /// vertical alignment. The remaining cases turn wrapping on for Justify or Distributed,
        /// then resolve through the rotated or non-rotated path.
        /// </summary>
        public void Finish(int numberFormatIndex, VariantValueType valueType, bool correctAlignmentOnShowFormulas, DocumentModel documentModel)
        {
            if (valueType == VariantValueType.None)
                return;

            if (Horizontal == XlHorizontalAlignment.Fill || Horizontal == XlHorizontalAlignment.Justify || Horizontal == XlHorizontalAlignment.Distributed)
                ShrinkToFit = false;

            if (correctAlignmentOnShowFormulas)
            {
                Horizontal = XlHorizontalAlignment.Left;
                Vertical = XlVerticalAlignment.Bottom;
                WrapText = false;
                Indent = 0;
                TextRotation = 0;
            }
            else
                if (Horizontal == XlHorizontalAlignment.CenterContinuous)
                    Vertical = CreateVerticalAlignmentCenterContinuousHorizontal();
                else
                    if (Horizontal == XlHorizontalAlignment.Fill)
                    {
                        // Fill keeps its horizontal value; a vertical Distributed or Justify falls
                        // back to Bottom.
                        Vertical = CreateVerticalAlignmentCenterContinuousFill();
                        Horizontal = XlHorizontalAlignment.Fill;
                    }
                    else
                    {
                        // Justify and Distributed force wrapping before the rotated or unrotated
                        // resolution below.
                        if (Horizontal == XlHorizontalAlignment.Justify || Horizontal == XlHorizontalAlignment.Distributed)
                            WrapText = true;

                        if (TextRotation == 0)
                            FinishAlignmentForNonRotatedText(documentModel, valueType, numberFormatIndex);
                        else
                            FinishAlignmentForRotatedText(documentModel, valueType);
                    }
        }

        /// <summary>
        /// Lets code in the same assembly replace the effective horizontal alignment without
        /// touching InitialHorizontal.
        /// </summary>
        internal void SetHorizontal(XlHorizontalAlignment value)
        {
            this.Horizontal = value;
        }

        public LayoutCellAlignment Clone()
        {
            LayoutCellAlignment result = new LayoutCellAlignment();
            result.packedValues = packedValues;
            result.textRotation = textRotation;
            return result;
        }

        public bool Equals(LayoutCellAlignment other)
        {
            if (other == null)
                return false;
            // The initial alignments are part of packedValues. Two instances with the same
            // effective alignment but different requested values are therefore not equal.
            return packedValues == other.packedValues && textRotation == other.textRotation;
        }

        private XlVerticalAlignment CreateVerticalAlignmentCenterContinuousFill()
        {
            switch (Vertical)
            {
                case XlVerticalAlignment.Distributed:
                case XlVerticalAlignment.Justify: return XlVerticalAlignment.Bottom;
            }
            return Vertical;
        }

        private XlVerticalAlignment CreateVerticalAlignmentCenterContinuousHorizontal()
        {
            switch (Vertical)
            {
                case XlVerticalAlignment.Distributed: return XlVerticalAlignment.Center;
                case XlVerticalAlignment.Justify: return XlVerticalAlignment.Top;
            }
            return Vertical;
        }

        /// <summary>
        /// Only General is resolved; an explicit horizontal alignment is kept. A negative
        /// numberFormatIndex skips the cache lookup and treats the format as non-text.
        /// </summary>
        private void FinishAlignmentForNonRotatedText(DocumentModel documentModel, VariantValueType valueType, int numberFormatIndex)
        {
            if (Horizontal != XlHorizontalAlignment.General)
                return;

            if (numberFormatIndex >= 0)
            {
                NumberFormat format = documentModel.Cache.NumberFormatCache[numberFormatIndex];
                Horizontal = CreateHorizontalAlignment(valueType, format.IsText);
            }
            else
            {
                Horizontal = CreateHorizontalAlignment(valueType, false);
            }
        }

        private void FinishAlignmentForRotatedText(DocumentModel documentModel, VariantValueType valueType)
        {
            // TextRotation is stored in model units and is converted to degrees before the quarter
            // is chosen.
            int angle = documentModel.UnitConverter.ModelUnitsToDegree(TextRotation);
            AngleQuarter angleQuarter = RotatedTextUtils.GetAngleQuarter(angle);

            Horizontal = CreateHorizontalAlignmentForRotatedText(valueType, angleQuarter);
            Vertical = CreateVerticalAlignmentForRotatedText(angleQuarter);
        }

        /// <summary>
        /// Example: a numeric value is right-aligned unless its number format is text, in which
        /// case it goes left. Booleans and errors are centred, and every other value type goes
        /// left.
        /// </summary>
        private XlHorizontalAlignment CreateHorizontalAlignment(VariantValueType valueType, bool isTextFormatApplied)
        {
            switch (valueType)
            {
                case VariantValueType.Boolean:
                case VariantValueType.Error:
                    return XlHorizontalAlignment.Center;
                case VariantValueType.Numeric:
                    return isTextFormatApplied ? XlHorizontalAlignment.Left : XlHorizontalAlignment.Right;
                default:
                    return XlHorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// The quarter's numeric value drives the result. Justify goes left when the lowest bit is
        /// set and right otherwise. Distributed centres when bit value 4 is set, and otherwise goes
        /// left only for AngleQuarter.First. General centres booleans and errors, and otherwise
        /// goes left only for First and Sixth. Fill becomes Left, and any other alignment,
        /// CenterContinuous included, is returned unchanged.
        /// </summary>
        private XlHorizontalAlignment CreateHorizontalAlignmentForRotatedText(VariantValueType valueType, AngleQuarter angleQuarter)
        {
            switch (Horizontal)
            {
                case XlHorizontalAlignment.General:
                    if (valueType == VariantValueType.Boolean || valueType == VariantValueType.Error)
                        return XlHorizontalAlignment.Center;
                    switch (angleQuarter)
                    {
                        case AngleQuarter.First:
                        case AngleQuarter.Sixth:
                            return XlHorizontalAlignment.Left;
                        default:
                            return XlHorizontalAlignment.Right;
                    }
                case XlHorizontalAlignment.Justify:
                    return (((int)angleQuarter & 1) > 0) ? XlHorizontalAlignment.Left : XlHorizontalAlignment.Right;
                case XlHorizontalAlignment.Distributed:
                    if (((int)angleQuarter & 4) > 0)
                        return XlHorizontalAlignment.Center;
                    return angleQuarter == AngleQuarter.First ? XlHorizontalAlignment.Left : XlHorizontalAlignment.Right;
                case XlHorizontalAlignment.Fill:
                    return XlHorizontalAlignment.Left;
                case XlHorizontalAlignment.CenterContinuous:
                    break;
            }
            return Horizontal;
        }

        /// <summary>
        /// Justify and Distributed become Bottom when the quarter's lowest bit is set and Top
        /// otherwise; any other vertical alignment is kept.
        /// </summary>
        private XlVerticalAlignment CreateVerticalAlignmentForRotatedText(AngleQuarter angleQuarter)
        {
            switch (Vertical)
            {
                case XlVerticalAlignment.Justify:
                case XlVerticalAlignment.Distributed:
                    return (((int)angleQuarter & 1) > 0) ? XlVerticalAlignment.Bottom : XlVerticalAlignment.Top;
            }
            return Vertical;
        }
    }
}
