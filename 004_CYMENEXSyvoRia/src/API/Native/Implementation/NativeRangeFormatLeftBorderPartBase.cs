/*
 * Defines how a format property is applied to the left edge of a cell range. Two small accessors
 * pair a border color or line style with the matching left-border modifier. The shared base class
 * limits the cells being changed to the first column of the range. For new cells it walks every
 * row at relative column 0. For cells that already exist it filters the range's existing cells
 * through an adapter that keeps only the top-left column. For whole-sheet ranges, only the first
 * column's range is affected, no rows are affected, and the value is written per column interval.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
	public class LeftBorderColorPropertyAccessor : LeftRangeSidePropertyAccessorBase<Color>
	{
		public LeftBorderColorPropertyAccessor(CellRangeBase range) : base(range)
		{
		}
		/// <summary>
		/// Unlike the font accessors, the modifier here is built with the new value passed in.
		/// </summary>
		protected internal override FormatBasePropertyModifier<Color> CreateModifierCore(Color newValue)
		{
			return new LeftBorderColorPropertyModifier(newValue);
		}
	}
	public class LeftBorderLineStylePropertyAccessor : LeftRangeSidePropertyAccessorBase<XlBorderLineStyle>
	{
		public LeftBorderLineStylePropertyAccessor(CellRangeBase range) : base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<XlBorderLineStyle> CreateModifierCore(XlBorderLineStyle newValue)
		{
			return new LeftBorderLineStylePropertyModifier(newValue);
		}
	}
	public class LeftRangeSideCellsEnumeratorAdapter : RangeSideCellsEnumeratorAdapter
	{
		public LeftRangeSideCellsEnumeratorAdapter(IEnumerator<ICellBase> innerEnumerator, CellPosition topLeft) : base(innerEnumerator, topLeft)
		{
		}
		protected override bool ConditionForValidCells(ICellBase current, CellPosition topLeft)
		{
			// A cell is kept only if it sits in the range's top-left column. Existing cells in any
			// other column are skipped.
			return current.ColumnIndex == topLeft.Column;
		}
	}
	public abstract class LeftRangeSidePropertyAccessorBase<T> : RangeBordersPropertyAccessor<T>
	{
		protected LeftRangeSidePropertyAccessorBase(CellRangeBase range)
			: base(range)
		{
		}
		int RelativeColumnIndex { get { return 0; } }
		int RelativeFirstRelativeRow { get { return 0; } }
		protected internal override IEnumerable<ICellBase> GetRangeCellForModifyEnumerator(CellRange range)
		{
			// Range.Height is an exclusive bound. For a range four rows high, the cells at
			// relative (0,0) to (0,3) are produced.
			int lastRelativeRow = range.Height;
			for (int row = RelativeFirstRelativeRow; row < lastRelativeRow; row++)
				yield return range.GetCellRelative(RelativeColumnIndex, row);
		}
		protected internal override IEnumerable<ICellBase> GetRangeExistingCellForModifyEnumerator(CellRange range)
		{
			return new Enumerable<ICellBase>(() => new LeftRangeSideCellsEnumeratorAdapter(range.GetExistingCellsEnumerator(false), range.TopLeft));
		}
		protected override IEnumerable<Column> GetAffectedColumns(int firstColumnIndex, int lastColumnIndex)
		{
			// The first column index is passed as both ends, so lastColumnIndex is ignored and
			// only one column is touched.
			return ModelWorksheet.Columns.GetColumnRangesEnsureExist(firstColumnIndex, firstColumnIndex);
		}
		protected override IEnumerable<Row> GetAffectedRows(int first, int last)
		{
			// The left edge touches no rows, so this returns an empty sequence.
			yield break;
		}
		protected override void SetValueForSheet(BorderPropertyModifier<T> modifier, CellIntervalRange intervalRange)
		{
			SetValueForColumnInterval(modifier, intervalRange);
		}
	}
}
