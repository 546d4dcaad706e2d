/*
 * Holds small strategy classes, each bound to one cell format property, and all deriving from
 * FormatBasePropertyModifier<T> with one shared pattern. Modify writes a value through the
 * editable sub-objects of an IFormatBaseBatchUpdateable, such as Alignment, Font, Protection,
 * Fill, FillChanger and Border. One GetFormatPropertyValue overload reads the property back from
 * that accessor, mostly through its Actual counterparts, and the other reads it from a
 * CellFormatBase. The font style modifier is the only one that sets two properties, and it
 * brackets them with BeginUpdate and EndUpdate. Border modifiers also carry a value fixed at
 * construction, which ModifyFormat applies without an argument.
 */
using CYMENEX.Export.Xl;
using System;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model {
    #region CellFormatPropertyModifiers.
    /// <summary>
    /// Writes FormatString but reads ActualFormatString on the accessor side, so on that side the
    /// write and the read touch different properties. The CellFormatBase overload reads
    /// FormatString itself, which is the same property Modify writes.
    /// </summary>
    public class NumberFormatPropertyModifier : FormatBasePropertyModifier<string> {
        /// <summary>
        /// No check runs here. Null or an empty string goes straight to the FormatString setter,
        /// and whatever that setter does with it decides the outcome.
        /// </summary>
        public override void Modify(IFormatBaseBatchUpdateable accessor, string value) {
            accessor.FormatString = value;
        }
        public override string GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFormatString;
        }
        public override string GetFormatPropertyValue(CellFormatBase format) {
            return format.FormatString;
        }
    }
    /// <summary>
    /// Same shape as the modifier above, but for the local variant: it writes FormatStringLocal and
    /// reads ActualFormatStringLocal. A caller that wants one kind of format string must not pick
    /// the other class by mistake, because the two never touch each other's property.
    /// </summary>
    public class NumberFormatLocalPropertyModifier : FormatBasePropertyModifier<string> {
        public override void Modify(IFormatBaseBatchUpdateable accessor, string value) {
            accessor.FormatStringLocal = value;
        }
        public override string GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFormatStringLocal;
        }
        public override string GetFormatPropertyValue(CellFormatBase format) {
            return format.FormatStringLocal;
        }
    }

    #region Alignment
    /// <summary>
    /// Every alignment modifier below writes through cell.Alignment but reads the accessor side
    /// through cell.ActualAlignment. Only the CellFormatBase overload reads the same Alignment
    /// member that Modify writes, so a write followed by an accessor read is not a plain round trip
    /// on one property.
    /// </summary>
    public class AlignmentHorizontalPropertyModifier : FormatBasePropertyModifier<XlHorizontalAlignment> {
        public override void Modify(IFormatBaseBatchUpdateable cell, XlHorizontalAlignment value) {
            cell.Alignment.Horizontal = value;
        }
        /// <summary>
        /// Reads ActualAlignment, not the Alignment object that the Modify above assigns to.
        /// </summary>
        public override XlHorizontalAlignment GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualAlignment.Horizontal;
        }
        public override XlHorizontalAlignment GetFormatPropertyValue(CellFormatBase format) {
            return format.Alignment.Horizontal;
        }
    }
    /// <summary>
    /// Vertical counterpart of the horizontal modifier. It changes only Vertical, and Horizontal
    /// keeps whatever value it had.
    /// </summary>
    public class AlignmentVerticalPropertyModifier : FormatBasePropertyModifier<XlVerticalAlignment> {
        public override void Modify(IFormatBaseBatchUpdateable cell, XlVerticalAlignment value) {
            cell.Alignment.Vertical = value;
        }
        public override XlVerticalAlignment GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualAlignment.Vertical;
        }
        public override XlVerticalAlignment GetFormatPropertyValue(CellFormatBase format) {
            return format.Alignment.Vertical;
        }
    }
    /// <summary>
    /// Rotation is a plain int passed through unchanged. No clamping or range check happens here,
    /// so any bounds are left to the TextRotation setter.
    /// </summary>
    public class AlignmentRotationAnglePropertyModifier : FormatBasePropertyModifier<int> {
        public override void Modify(IFormatBaseBatchUpdateable cell, int value) {
            cell.Alignment.TextRotation = value;
        }
        public override int GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualAlignment.TextRotation;
        }
        public override int GetFormatPropertyValue(CellFormatBase format) {
            return format.Alignment.TextRotation;
        }
    }
    /// <summary>
    /// Acts on the JustifyLastLine flag of the alignment. True sets it and false clears it, and no
    /// other alignment member is touched.
    /// </summary>
    public class AlignmentJustifyDistributedPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.Alignment.JustifyLastLine = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualAlignment.JustifyLastLine;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return format.Alignment.JustifyLastLine;
        }
    }
    /// <summary>
    /// The byte type limits the indent to 0 through 255. A caller holding an int has to cast, and
    /// in the default unchecked context a cast of 300 wraps to 44 (300 - 256) instead of failing.
    /// </summary>
    public class AlignmentIndentPropertyModifier : FormatBasePropertyModifier<byte> {
        public override void Modify(IFormatBaseBatchUpdateable cell, byte value) {
            cell.Alignment.Indent = value;
        }
        public override byte GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualAlignment.Indent;
        }
        public override byte GetFormatPropertyValue(CellFormatBase format) {
            return format.Alignment.Indent;
        }
    }
    /// <summary>
    /// Single bool flag, written as given and read back from ActualAlignment on the accessor side.
    /// </summary>
    public class AlignmentShrinkToFitPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.Alignment.ShrinkToFit = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualAlignment.ShrinkToFit;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return format.Alignment.ShrinkToFit;
        }
    }
    /// <summary>
    /// Same flag pattern as ShrinkToFit, applied to WrapText. The two flags are set by separate
    /// modifiers, so enabling both takes two Modify calls.
    /// </summary>
    public class AlignmentWrapTextPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.Alignment.WrapText = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualAlignment.WrapText;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return format.Alignment.WrapText;
        }
    }
    #endregion
    #region Font
    /// <summary>
    /// Maps one SpreadsheetFontStyle value onto the independent Bold and Italic flags and back
    /// again. A style write here replaces both flags, which FontBoldPropertyModifier and
    /// FontItalicPropertyModifier otherwise set one at a time.
    /// </summary>
    public class FontStylePropertyModifier : FormatBasePropertyModifier<CYMENEX.Spreadsheet.SpreadsheetFontStyle> {
        public override void Modify(IFormatBaseBatchUpdateable cell, CYMENEX.Spreadsheet.SpreadsheetFontStyle value) {
            // BeginUpdate opens a batch so the two flag writes below are grouped. The finally
            // block makes EndUpdate run even if a setter throws, which keeps each begin paired
            // with its end.
            cell.BeginUpdate();
            try {
                // There is no default branch. A value outside the four named cases sets neither
                // flag, yet BeginUpdate and EndUpdate still run around the empty change.
                switch (value) {
                    // Each branch writes both flags, not only the one that differs. Regular after
                    // BoldItalic therefore clears Bold and Italic together instead of leaving one
                    // of them set.
                    case CYMENEX.Spreadsheet.SpreadsheetFontStyle.Regular:
                        cell.Font.Bold = false;
                        cell.Font.Italic = false;
                        break;
                    case CYMENEX.Spreadsheet.SpreadsheetFontStyle.Italic:
                        cell.Font.Bold = false;
                        cell.Font.Italic = true;
                        break;
                    case CYMENEX.Spreadsheet.SpreadsheetFontStyle.Bold:
                        cell.Font.Bold = true;
                        cell.Font.Italic = false;
                        break;
                    case CYMENEX.Spreadsheet.SpreadsheetFontStyle.BoldItalic:
                        cell.Font.Bold = true;
                        cell.Font.Italic = true;
                        break;
                }
            }
            finally {
                cell.EndUpdate();
            }
        }
        /// <summary>
        /// Reads both flags from ActualFont rather than Font, then folds them into one style. For
        /// example, ActualFont.Bold true with Italic false yields Bold.
        /// </summary>
        public override CYMENEX.Spreadsheet.SpreadsheetFontStyle GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return ConvertToFontStyle(cell.ActualFont.Bold, cell.ActualFont.Italic);
        }
        /// <summary>
        /// Folds the CellFormatBase's own Font flags through the same mapping, so both overloads
        /// agree on how a pair of flags becomes a style.
        /// </summary>
        public override CYMENEX.Spreadsheet.SpreadsheetFontStyle GetFormatPropertyValue(CellFormatBase format) {
            return ConvertToFontStyle(format.Font.Bold, format.Font.Italic);
        }
        /// <summary>
        /// The checks cover all four flag pairs: both false gives Regular, both true gives
        /// BoldItalic, bold alone gives Bold, and italic alone falls through to Italic. Tracing
        /// bold false, italic true: the first check fails on italic, the second and third fail on
        /// bold, so Italic is returned. This mapping inverts the switch in Modify for each of the
        /// four named styles.
        /// </summary>
        CYMENEX.Spreadsheet.SpreadsheetFontStyle ConvertToFontStyle(bool bold, bool italic) {
            if (!bold && !italic) return CYMENEX.Spreadsheet.SpreadsheetFontStyle.Regular;
            if (bold && italic) return CYMENEX.Spreadsheet.SpreadsheetFontStyle.BoldItalic;
            // With both-false and both-true already returned, a true bold here can only come with
            // a false italic.
            if (bold && italic == false) return CYMENEX.Spreadsheet.SpreadsheetFontStyle.Bold;
            return CYMENEX.Spreadsheet.SpreadsheetFontStyle.Italic;
        }
    }
    /// <summary>
    /// Underline is written and read as the XlUnderlineType enum, and no mapping happens here, so
    /// the choice among underline kinds stays in that enum.
    /// </summary>
    public class FontUnderlineTypePropertyModifier : FormatBasePropertyModifier<XlUnderlineType> {
        public override void Modify(IFormatBaseBatchUpdateable cell, XlUnderlineType value) {
            cell.Font.Underline = value;
        }
        public override XlUnderlineType GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.Underline;
        }
        public override XlUnderlineType GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.Underline;
        }
    }
    /// <summary>
    /// Writes the font scheme style through Font and reads it through ActualFont, like the other
    /// single-value font modifiers.
    /// </summary>
    public class FontSchemeStylePropertyModifier : FormatBasePropertyModifier<XlFontSchemeStyles> {
        public override void Modify(IFormatBaseBatchUpdateable cell, XlFontSchemeStyles value) {
            cell.Font.SchemeStyle = value;
        }
        public override XlFontSchemeStyles GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.SchemeStyle;
        }
        public override XlFontSchemeStyles GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.SchemeStyle;
        }
    }
    /// <summary>
    /// Sets only Italic and leaves Bold as it is, unlike the style modifier above, which always
    /// writes both.
    /// </summary>
    public class FontItalicPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.Font.Italic = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.Italic;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.Italic;
        }
    }
    /// <summary>
    /// Sets only Bold. Paired with FontItalicPropertyModifier it reaches the same four combinations
    /// as the style modifier, in two separate writes with no BeginUpdate around them.
    /// </summary>
    public class FontBoldPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.Font.Bold = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.Bold;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.Bold;
        }
    }
    /// <summary>
    /// Script is passed as the XlScriptType enum straight to Font.Script, so the choice of script
    /// kind comes from the caller's value.
    /// </summary>
    public class FontScriptPropertyModifier : FormatBasePropertyModifier<XlScriptType> {
        public override void Modify(IFormatBaseBatchUpdateable cell, XlScriptType value) {
            cell.Font.Script = value;
        }
        public override XlScriptType GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.Script;
        }
        public override XlScriptType GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.Script;
        }
    }
    /// <summary>
    /// Outline is another independent bool flag, unaffected by the style, bold and italic
    /// modifiers.
    /// </summary>
    public class FontOutlinePropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.Font.Outline = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.Outline;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.Outline;
        }
    }
    /// <summary>
    /// Size is a double passed through with no check, so zero or negative values reach the Size
    /// setter unfiltered.
    /// </summary>
    public class FontSizePropertyModifier : FormatBasePropertyModifier<double> {
        public override void Modify(IFormatBaseBatchUpdateable cell, double value) {
            cell.Font.Size = value;
        }
        public override double GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.Size;
        }
        public override double GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.Size;
        }
    }
    /// <summary>
    /// Strike-through is its own flag. Clearing it does not change underline, which the underline
    /// modifier holds separately.
    /// </summary>
    public class FontStrikeThroughPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.Font.StrikeThrough = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.StrikeThrough;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.StrikeThrough;
        }
    }
    /// <summary>
    /// Color is a System.Drawing.Color struct, so assignment copies it, and later changes to the
    /// caller's variable do not reach the font.
    /// </summary>
    public class FontColorPropertyModifier : FormatBasePropertyModifier<Color> {
        public override void Modify(IFormatBaseBatchUpdateable cell, Color value) {
            cell.Font.Color = value;
        }
        public override Color GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.Color;
        }
        public override Color GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.Color;
        }
    }
    /// <summary>
    /// The font name string goes to Font.Name as given. Null or empty text is not caught here.
    /// </summary>
    public class FontNamePropertyModifier : FormatBasePropertyModifier<string> {
        public override void Modify(IFormatBaseBatchUpdateable cell, string value) {
            cell.Font.Name = value;
        }
        public override string GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFont.Name;
        }
        public override string GetFormatPropertyValue(CellFormatBase format) {
            return format.Font.Name;
        }
    }
    #endregion
    #region Protection
    /// <summary>
    /// Protection modifiers write cell.Protection and read cell.ActualProtection on the accessor
    /// side, in the same split as the alignment and font ones.
    /// </summary>
    public class ProtectionHiddenPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.Protection.Hidden = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualProtection.Hidden;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return format.Protection.Hidden;
        }
    }
    /// <summary>
    /// Locked is a separate flag from Hidden, so each takes its own modifier and its own Modify
    /// call.
    /// </summary>
    public class ProtectionLockedPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.Protection.Locked = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualProtection.Locked;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return format.Protection.Locked;
        }
    }
    #endregion
    #region Fill
    /// <summary>
    /// Unlike most modifiers in this file, the fill color and pattern modifiers read and write the
    /// same FillChanger member on the accessor, with no Actual counterpart. Their CellFormatBase
    /// overload reads the format's own FillChanger.
    /// </summary>
    public class FillBackColorPropertyModifier : FormatBasePropertyModifier<Color> {
        public override void Modify(IFormatBaseBatchUpdateable cell, Color value) {
            cell.FillChanger.BackColor = value;
        }
        public override Color GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.FillChanger.BackColor;
        }
        public override Color GetFormatPropertyValue(CellFormatBase format) {
            return format.FillChanger.BackColor;
        }
    }
    /// <summary>
    /// Foreground counterpart of the back color modifier. It sets only ForeColor on the same
    /// FillChanger.
    /// </summary>
    public class FillForeColorPropertyModifier : FormatBasePropertyModifier<Color> {
        public override void Modify(IFormatBaseBatchUpdateable cell, Color value) {
            cell.FillChanger.ForeColor = value;
        }
        public override Color GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.FillChanger.ForeColor;
        }
        public override Color GetFormatPropertyValue(CellFormatBase format) {
            return format.FillChanger.ForeColor;
        }
    }
    /// <summary>
    /// Pattern type goes through FillChanger like the two colors, so all three fill values written
    /// by these modifiers are read back from that one member.
    /// </summary>
    public class FillPatternTypePropertyModifier : FormatBasePropertyModifier<XlPatternType> {
        public override void Modify(IFormatBaseBatchUpdateable cell, XlPatternType value) {
            cell.FillChanger.PatternType = value;
        }
        public override XlPatternType GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.FillChanger.PatternType;
        }
        public override XlPatternType GetFormatPropertyValue(CellFormatBase format) {
            return format.FillChanger.PatternType;
        }
    }
    /// <summary>
    /// The fill type goes through Fill and ActualFill instead of FillChanger. It therefore follows
    /// the write-one, read-Actual split of the alignment and font modifiers, not the pattern of the
    /// three modifiers just above.
    /// </summary>
    public class FillTypePropertyModifier : FormatBasePropertyModifier<ModelFillType> {
        public override void Modify(IFormatBaseBatchUpdateable cell, ModelFillType value) {
            cell.Fill.FillType = value;
        }
        public override ModelFillType GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFill.FillType;
        }
        public override ModelFillType GetFormatPropertyValue(CellFormatBase format) {
            return format.Fill.FillType;
        }
    }
    /// <summary>
    /// The gradient modifiers reach one level deeper, into Fill.GradientFill on write and
    /// ActualFill.GradientFill on read. Each sets a single member and leaves the rest of the
    /// gradient as it was.
    /// </summary>
    public class GradientFillTypePropertyModifier : FormatBasePropertyModifier<ModelGradientFillType> {
        public override void Modify(IFormatBaseBatchUpdateable cell, ModelGradientFillType value) {
            cell.Fill.GradientFill.Type = value;
        }
        public override ModelGradientFillType GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFill.GradientFill.Type;
        }
        public override ModelGradientFillType GetFormatPropertyValue(CellFormatBase format) {
            return format.Fill.GradientFill.Type;
        }
    }
    /// <summary>
    /// Degree is a double passed through unchecked. Values such as 360 or a negative angle reach
    /// the setter as given.
    /// </summary>
    public class GradientFillDegreePropertyModifier : FormatBasePropertyModifier<double> {
        public override void Modify(IFormatBaseBatchUpdateable cell, double value) {
            cell.Fill.GradientFill.Degree = value;
        }
        public override double GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFill.GradientFill.Degree;
        }
        public override double GetFormatPropertyValue(CellFormatBase format) {
            return format.Fill.GradientFill.Degree;
        }
    }
    /// <summary>
    /// Each of the four Convergence modifiers owns one edge of that rectangle as a float. Setting
    /// Left does not touch Right, Top or Bottom, so a full rectangle takes four separate Modify
    /// calls.
    /// </summary>
    public class GradientFillRectangleLeftPropertyModifier : FormatBasePropertyModifier<float> {
        public override void Modify(IFormatBaseBatchUpdateable cell, float value) {
            cell.Fill.GradientFill.Convergence.Left = value;
        }
        public override float GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFill.GradientFill.Convergence.Left;
        }
        public override float GetFormatPropertyValue(CellFormatBase format) {
            return format.Fill.GradientFill.Convergence.Left;
        }
    }
    /// <summary>
    /// Right edge of the convergence rectangle, with the same write-Fill, read-ActualFill split as
    /// the left edge.
    /// </summary>
    public class GradientFillRectangleRightPropertyModifier : FormatBasePropertyModifier<float> {
        public override void Modify(IFormatBaseBatchUpdateable cell, float value) {
            cell.Fill.GradientFill.Convergence.Right = value;
        }
        public override float GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFill.GradientFill.Convergence.Right;
        }
        public override float GetFormatPropertyValue(CellFormatBase format) {
            return format.Fill.GradientFill.Convergence.Right;
        }
    }
    /// <summary>
    /// Top edge of the convergence rectangle. It is independent of Bottom, and no ordering between
    /// the two is checked here.
    /// </summary>
    public class GradientFillRectangleTopPropertyModifier : FormatBasePropertyModifier<float> {
        public override void Modify(IFormatBaseBatchUpdateable cell, float value) {
            cell.Fill.GradientFill.Convergence.Top = value;
        }
        public override float GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFill.GradientFill.Convergence.Top;
        }
        public override float GetFormatPropertyValue(CellFormatBase format) {
            return format.Fill.GradientFill.Convergence.Top;
        }
    }
    /// <summary>
    /// Bottom edge, the last of the four convergence values, handled in the same way as the other
    /// three.
    /// </summary>
    public class GradientFillRectangleBottomPropertyModifier : FormatBasePropertyModifier<float> {
        public override void Modify(IFormatBaseBatchUpdateable cell, float value) {
            cell.Fill.GradientFill.Convergence.Bottom = value;
        }
        public override float GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFill.GradientFill.Convergence.Bottom;
        }
        public override float GetFormatPropertyValue(CellFormatBase format) {
            return format.Fill.GradientFill.Convergence.Bottom;
        }
    }
    /// <summary>
    /// The stops collection is handed to the GradientStops setter as given, with no null or count
    /// check here.
    /// </summary>
    public class GradientFillStopsPropertyModifier : FormatBasePropertyModifier<IGradientStopCollection> {
        public override void Modify(IFormatBaseBatchUpdateable cell, IGradientStopCollection value) {
            cell.Fill.GradientFill.GradientStops = value;
        }
        public override IGradientStopCollection GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualFill.GradientFill.GradientStops;
        }
        public override IGradientStopCollection GetFormatPropertyValue(CellFormatBase format) {
            return format.Fill.GradientFill.GradientStops;
        }
    }
    #endregion
    #region Border
    /// <summary>
    /// Adds a second write path to the base pattern: a value captured when the modifier is built,
    /// which ModifyFormat applies with no argument. The inherited Modify still takes its value per
    /// call. The two paths are independent: Modify(cell, x) ignores NewValue, and ModifyFormat
    /// ignores any earlier Modify argument.
    /// </summary>
    public abstract class BorderPropertyModifier<T> : FormatBasePropertyModifier<T> {
        /// <summary>
        /// Readonly, so each instance carries one value for its whole life. Applying a different
        /// value through ModifyFormat means building a new modifier.
        /// </summary>
        readonly T newValue;
        /// <summary>
        /// Each subclass implements this by assigning NewValue to the one border member it owns.
        /// </summary>
        public abstract void ModifyFormat(IFormatBaseBatchUpdateable cell);
        /// <summary>
        /// Protected, so only subclasses can supply the value, and each of them does so through its
        /// own public constructor.
        /// </summary>
        protected BorderPropertyModifier(T newValue) { this.newValue = newValue; }
        protected T NewValue { get { return newValue; } }
    }
    /// <summary>
    /// Built with the color to apply. For example, new
    /// LeftBorderColorPropertyModifier(Color.Red).ModifyFormat(cell) sets cell.Border.LeftColor to
    /// red, while the accessor read comes from ActualBorder.LeftColor.
    /// </summary>
    public class LeftBorderColorPropertyModifier : BorderPropertyModifier<Color> {
        public LeftBorderColorPropertyModifier(Color val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.LeftColor = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, Color value) {
            cell.Border.LeftColor = value;
        }
        public override Color GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.LeftColor;
        }
        public override Color GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.LeftColor;
        }
    }
    /// <summary>
    /// Line style for the left edge. Color and style live in separate modifiers, so setting both
    /// the color and the style of an edge takes one modifier of each kind.
    /// </summary>
    public class LeftBorderLineStylePropertyModifier : BorderPropertyModifier<XlBorderLineStyle> {
        public LeftBorderLineStylePropertyModifier(XlBorderLineStyle val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.LeftLineStyle = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, XlBorderLineStyle value) {
            cell.Border.LeftLineStyle = value;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.LeftLineStyle;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.LeftLineStyle;
        }
    }
    /// <summary>
    /// Right edge color, following the same constructor-value and per-call paths as the left edge
    /// color.
    /// </summary>
    public class RightBorderColorPropertyModifier : BorderPropertyModifier<Color> {
        public RightBorderColorPropertyModifier(Color val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.RightColor = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, Color value) {
            cell.Border.RightColor = value;
        }
        public override Color GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.RightColor;
        }
        public override Color GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.RightColor;
        }
    }
    /// <summary>
    /// Right edge line style. Like every border modifier, it changes one member and leaves the
    /// other edges untouched.
    /// </summary>
    public class RightBorderLineStylePropertyModifier : BorderPropertyModifier<XlBorderLineStyle> {
        public RightBorderLineStylePropertyModifier(XlBorderLineStyle val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.RightLineStyle = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, XlBorderLineStyle value) {
            cell.Border.RightLineStyle = value;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.RightLineStyle;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.RightLineStyle;
        }
    }
    /// <summary>
    /// Top edge color. ModifyFormat and Modify both target TopColor, and they differ only in where
    /// the value comes from.
    /// </summary>
    public class TopBorderColorPropertyModifier : BorderPropertyModifier<Color> {
        public TopBorderColorPropertyModifier(Color val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.TopColor = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, Color value) {
            cell.Border.TopColor = value;
        }
        public override Color GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.TopColor;
        }
        public override Color GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.TopColor;
        }
    }
    /// <summary>
    /// Top edge line style, written through Border and read through ActualBorder.
    /// </summary>
    public class TopBorderLineStylePropertyModifier : BorderPropertyModifier<XlBorderLineStyle> {
        public TopBorderLineStylePropertyModifier(XlBorderLineStyle val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.TopLineStyle = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, XlBorderLineStyle value) {
            cell.Border.TopLineStyle = value;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.TopLineStyle;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.TopLineStyle;
        }
    }
    /// <summary>
    /// Bottom edge color, stored at construction for ModifyFormat and also settable per call
    /// through Modify.
    /// </summary>
    public class BottomBorderColorPropertyModifier : BorderPropertyModifier<Color> {
        public BottomBorderColorPropertyModifier(Color val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.BottomColor = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, Color value) {
            cell.Border.BottomColor = value;
        }
        public override Color GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.BottomColor;
        }
        public override Color GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.BottomColor;
        }
    }
    /// <summary>
    /// Bottom edge line style, completing the four straight edges for both color and style.
    /// </summary>
    public class BottomBorderLineStylePropertyModifier : BorderPropertyModifier<XlBorderLineStyle> {
        public BottomBorderLineStylePropertyModifier(XlBorderLineStyle val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.BottomLineStyle = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, XlBorderLineStyle value) {
            cell.Border.BottomLineStyle = value;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.BottomLineStyle;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.BottomLineStyle;
        }
    }
    /// <summary>
    /// A single DiagonalColor member is written, with no direction split, while the line style
    /// modifier below targets DiagonalUpLineStyle specifically.
    /// </summary>
    public class DiagonalBorderColorPropertyModifier : BorderPropertyModifier<Color> {
        public DiagonalBorderColorPropertyModifier(Color val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.DiagonalColor = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, Color value) {
            cell.Border.DiagonalColor = value;
        }
        public override Color GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.DiagonalColor;
        }
        public override Color GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.DiagonalColor;
        }
    }
    /// <summary>
    /// Sets the line style of the upward diagonal only. The shared DiagonalColor is left to the
    /// modifier above.
    /// </summary>
    public class DiagonalUpBorderLineStylePropertyModifier : BorderPropertyModifier<XlBorderLineStyle> {
        public DiagonalUpBorderLineStylePropertyModifier(XlBorderLineStyle val) : base(val) { }
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) { cell.Border.DiagonalUpLineStyle = NewValue; }
        public override void Modify(IFormatBaseBatchUpdateable cell, XlBorderLineStyle value) {
            cell.Border.DiagonalUpLineStyle = value;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.DiagonalUpLineStyle;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.DiagonalUpLineStyle;
        }
    }
    #endregion
    #endregion
}
