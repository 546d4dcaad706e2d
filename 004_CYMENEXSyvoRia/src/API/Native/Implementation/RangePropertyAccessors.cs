/*
 * Defines accessors that each tie one cell format property of a range to the modifier that handles
 * it. Value accessors derive from RangeFormatsValuePropertyAccessor and return a new modifier from
 * CreateModifier. Border accessors derive from RangeBordersPropertyAccessor and build theirs in
 * CreateModifierCore from the new value. The bottom-side base narrows a border change to the last
 * row of the range. It lists that row's cells, filters existing cells through
 * BottomRangeSideCellsEnumeratorAdapter, and reports only the last row as affected and no columns.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation;

#region AlignmentProperties
/// <summary>
/// Horizontal alignment; each call to CreateModifier returns a new modifier, so no modifier
/// instance is reused between calls.
/// </summary>
public class AlignmentHorizontalPropertyAccessor : RangeFormatsValuePropertyAccessor<XlHorizontalAlignment>
{
    public AlignmentHorizontalPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<XlHorizontalAlignment> CreateModifier()
    {
        return new AlignmentHorizontalPropertyModifier();
    }
}

/// <summary>
/// Indent is typed as byte, so only values from 0 to 255 can pass through this accessor.
/// </summary>
public class AlignmentIndentPropertyAccessor : RangeFormatsValuePropertyAccessor<byte>
{
    public AlignmentIndentPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<byte> CreateModifier()
    {
        return new AlignmentIndentPropertyModifier();
    }
}

/// <summary>
/// Justify-distributed flag of the range's alignment.
/// </summary>
public class AlignmentJustifyDistributedPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public AlignmentJustifyDistributedPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new AlignmentJustifyDistributedPropertyModifier();
    }
}

/// <summary>
/// Rotation angle carried as a plain int; this accessor applies no range check of its own.
/// </summary>
public class AlignmentRotationAnglePropertyAccessor : RangeFormatsValuePropertyAccessor<int>
{
    public AlignmentRotationAnglePropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<int> CreateModifier()
    {
        return new AlignmentRotationAnglePropertyModifier();
    }
}

/// <summary>
/// Shrink-to-fit flag of the range's alignment.
/// </summary>
public class AlignmentShrinkToFitPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public AlignmentShrinkToFitPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new AlignmentShrinkToFitPropertyModifier();
    }
}

/// <summary>
/// Vertical alignment, the counterpart of the horizontal accessor above.
/// </summary>
public class AlignmentVerticalPropertyAccessor : RangeFormatsValuePropertyAccessor<XlVerticalAlignment>
{
    public AlignmentVerticalPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<XlVerticalAlignment> CreateModifier()
    {
        return new AlignmentVerticalPropertyModifier();
    }
}

/// <summary>
/// Wrap-text flag of the range's alignment.
/// </summary>
public class AlignmentWrapTextPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public AlignmentWrapTextPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new AlignmentWrapTextPropertyModifier();
    }
}
#endregion

#region ApplyCellSets

/// <summary>
/// Each Apply accessor handles one boolean apply flag of the cell format; they differ only in the
/// modifier they return.
/// </summary>
public class ApplyAlignmentPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public ApplyAlignmentPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new ApplyAlignmentPropertyModifier();
    }
}

/// <summary>
/// Apply-all flag, handled by its own modifier rather than by combining the specific apply
/// accessors.
/// </summary>
public class ApplyAllPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public ApplyAllPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new ApplyAllPropertyModifier();
    }
}

public class ApplyBordersPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public ApplyBordersPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new ApplyBordersPropertyModifier();
    }
}

public class ApplyFillPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public ApplyFillPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new ApplyFillPropertyModifier();
    }
}

public class ApplyFontPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public ApplyFontPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new ApplyFontPropertyModifier();
    }
}

public class ApplyNumberPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public ApplyNumberPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new ApplyNumberPropertyModifier();
    }
}

public class ApplyProtectionPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public ApplyProtectionPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new ApplyProtectionPropertyModifier();
    }
}
#endregion

#region BorderBottomProperties
/// <summary>
/// Border accessors receive the new value in CreateModifierCore, so the color is built into the
/// modifier; the bottom-side base limits it to the last row.
/// </summary>
public class BottomBorderColorPropertyAccessor : BottomRangeSidePropertyAccessorBase<Color>
{
    public BottomBorderColorPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<Color> CreateModifierCore(Color newValue)
    {
        return new BottomBorderColorPropertyModifier(newValue);
    }
}

/// <summary>
/// Bottom line style, restricted to the last row in the same way as the bottom color.
/// </summary>
public class BottomBorderLineStylePropertyAccessor : BottomRangeSidePropertyAccessorBase<XlBorderLineStyle>
{
    public BottomBorderLineStylePropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<XlBorderLineStyle> CreateModifierCore(XlBorderLineStyle newValue)
    {
        return new BottomBorderLineStylePropertyModifier(newValue);
    }
}

/// <summary>
/// Filters an enumerator of existing cells down to those on one row, given as an offset from the
/// range's top-left cell.
/// </summary>
public class BottomRangeSideCellsEnumeratorAdapter : RangeSideCellsEnumeratorAdapter
{
    readonly int lastRelativeRowIndex;

    public BottomRangeSideCellsEnumeratorAdapter(IEnumerator<ICellBase> innerEnumerator, int lastRelativeRowIndex, CellPosition topLeft) : base(innerEnumerator, topLeft)
    {
        this.lastRelativeRowIndex = lastRelativeRowIndex;
    }

    /// <summary>
    /// Example: a range starting at row 5 with height 5 has lastRelativeRowIndex 4; a cell at row 9
    /// gives 9 - 5 = 4 and is kept, while one at row 8 is dropped.
    /// </summary>
    protected override bool ConditionForValidCells(ICellBase current, CellPosition topLeft)
    {
        return current.RowIndex - topLeft.Row == lastRelativeRowIndex;
    }
}

public abstract class BottomRangeSidePropertyAccessorBase<T> : RangeBordersPropertyAccessor<T>
{

    protected BottomRangeSidePropertyAccessorBase(CellRangeBase range) : base(range) { }

    /// <summary>
    /// Lazily yields every cell of the last row, whether or not it exists yet. Example: a range 3
    /// wide and 4 high yields relative cells (0,3), (1,3) and (2,3).
    /// </summary>
    protected internal override IEnumerable<ICellBase> GetRangeCellForModifyEnumerator(CellRange range)
    {
        int rowIndex = range.Height - 1;
        int firstRelativeColumn = 0;
        int lastRelativeColumn = range.Width;

        for (int column = firstRelativeColumn; column < lastRelativeColumn; column++)
        {
            yield return range.GetCellRelative(column, rowIndex);
        }
    }

    protected internal override IEnumerable<ICellBase> GetRangeExistingCellForModifyEnumerator(CellRange range)
    {
        // Passes a factory rather than a built enumerator; each call of it creates a new adapter
        // over a new existing-cells enumerator, filtered to relative row Height - 1.
        return new Enumerable<ICellBase>(() => new BottomRangeSideCellsEnumeratorAdapter(range.GetExistingCellsEnumerable().GetEnumerator(), range.Height - 1, range.TopLeft));
    }

    /// <summary>
    /// A bottom edge does not affect whole columns, so none are reported.
    /// </summary>
    protected override IEnumerable<Column> GetAffectedColumns(int firstColumnIndex, int lastColumnIndex) { yield break; }

    /// <summary>
    /// Only the row at index last is returned; first is not used.
    /// </summary>
    protected override IEnumerable<Row> GetAffectedRows(int first, int last)
    {
        return new List<Row>() { ModelWorksheet.Rows[last] };
    }

    /// <summary>
    /// Whole-sheet changes go through the column-interval path.
    /// </summary>
    protected override void SetValueForSheet(BorderPropertyModifier<T> modifier, CellIntervalRange intervalRange)
    {
        SetValueForColumnInterval(modifier, intervalRange);
    }
}
#endregion

#region BorderDiagonalProperties
/// <summary>
/// There is one diagonal color accessor, while line style has separate down and up accessors below.
/// No side-specific overrides appear here, so the cells come from RangeBordersPropertyAccessor's
/// own selection.
/// </summary>
public class DiagonalBorderColorPropertyAccessor : RangeBordersPropertyAccessor<Color>
{
    public DiagonalBorderColorPropertyAccessor(CellRangeBase range) : base(range) { }
    protected internal override FormatBasePropertyModifier<Color> CreateModifierCore(Color newValue)
    {
        return new DiagonalBorderColorPropertyModifier(newValue);
    }
}

/// <summary>
/// Line style of the downward diagonal.
/// </summary>
public class DiagonalDownBorderLineStylePropertyAccessor : RangeBordersPropertyAccessor<XlBorderLineStyle>
{
    public DiagonalDownBorderLineStylePropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<XlBorderLineStyle> CreateModifierCore(XlBorderLineStyle newValue)
    {
        return new DiagonalDownBorderLineStylePropertyModifier(newValue);
    }
}

/// <summary>
/// Line style of the upward diagonal.
/// </summary>
public class DiagonalUpBorderLineStylePropertyAccessor : RangeBordersPropertyAccessor<XlBorderLineStyle>
{
    public DiagonalUpBorderLineStylePropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<XlBorderLineStyle> CreateModifierCore(XlBorderLineStyle newValue)
    {
        return new DiagonalUpBorderLineStylePropertyModifier(newValue);
    }
}
#endregion

#region FillProperties

/// <summary>
/// Fill background color.
/// </summary>
public class FillBackColorPropertyAccessor : RangeFormatsValuePropertyAccessor<Color>
{
    public FillBackColorPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<Color> CreateModifier()
    {
        return new FillBackColorPropertyModifier();
    }
}

/// <summary>
/// Fill foreground color, paired with the back color above.
/// </summary>
public class FillForeColorPropertyAccessor : RangeFormatsValuePropertyAccessor<Color>
{
    public FillForeColorPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<Color> CreateModifier()
    {
        return new FillForeColorPropertyModifier();
    }
}

/// <summary>
/// Fill pattern type.
/// </summary>
public class FillPatternTypePropertyAccessor : RangeFormatsValuePropertyAccessor<XlPatternType>
{
    public FillPatternTypePropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<XlPatternType> CreateModifier()
    {
        return new FillPatternTypePropertyModifier();
    }
}

/// <summary>
/// Fill type, typed by the model's own ModelFillType enum rather than an export type.
/// </summary>
public class FillTypePropertyAccessor : RangeFormatsValuePropertyAccessor<ModelFillType>
{
    public FillTypePropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<ModelFillType> CreateModifier()
    {
        return new FillTypePropertyModifier();
    }
}

#endregion

#region FontProperties

/// <summary>
/// Bold flag of the range's font.
/// </summary>
public class FontBoldPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
{
    public FontBoldPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<bool> CreateModifier()
    {
        return new FontBoldPropertyModifier();
    }
}

/// <summary>
/// Font color of the range.
/// </summary>
public class FontColorPropertyAccessor : RangeFormatsValuePropertyAccessor<Color>
{
    public FontColorPropertyAccessor(CellRangeBase range) : base(range) { }

    protected internal override FormatBasePropertyModifier<Color> CreateModifier()
    {
        return new FontColorPropertyModifier();
    }
}
#endregion
