/*
 * Clears formatting across a sheet range in three steps: existing cells, then existing rows, then
 * column records from the range's left index until a record's Index passes the right index.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class ClearSheetFormatModifier : ClearRangeFormatModifierBase
	{
		public ClearSheetFormatModifier(int index, CellRange range)
			: base(index, range)
		{
		}
		public override RangeFormatModifierType Type { get { return RangeFormatModifierType.Range; } }
		public override void Apply(RangeFormatModifierCollection modifiers)
		{
			ClearExistingCells();
			ClearExistingRows(Range.TopRowIndex, Range.BottomRowIndex);
			ClearExistingColumns();
		}
		void ClearExistingColumns()
		{
			System.Collections.Generic.IList<Column> columns = Columns.InnerList;
			int columnCount = columns.Count;
			if (columns.Count <= 0)
				return;
			int right = Range.RightColumnIndex;
			int first = FindFirstIndex(columns, new ColumnComparable(Range.LeftColumnIndex));
			for (int i = first; i < columnCount; i++)
			{
				Column column = columns[i];
				// Column records are cleared whole, without being split at the range edges.
				if (column.Index > right)
					return;
				ClearFormat(column);
			}
		}
	}
}
