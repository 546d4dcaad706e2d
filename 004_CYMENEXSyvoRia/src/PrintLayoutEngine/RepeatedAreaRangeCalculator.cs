/*
 * Reads and writes a sheet's print titles, the rows and columns repeated on each printed page,
 * stored as the built-in defined name _xlnm.Print_Titles. A stored range is either a single column
 * or row interval, or a union of a column interval followed by a row interval.
 * GetColumnAndRowRanges splits it into a two-slot array indexed by ColumnIndex and RowIndex, and
 * TryCreateRange builds the matching range back.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.PrintLayoutEngine
{
	public static class RepeatedAreaRangeCalculator
	{
		public const string RepeatedAreaDefinedName = "_xlnm.Print_Titles";
		public const int RowIndex = 1;
		public const int ColumnIndex = 0;
		public static void AddPrintTitleRangeDefinedName(CellRangeBase range)
		{
			Worksheet sheet = range.Worksheet as Worksheet;
			ParsedExpression expression = CreateExpression(range);
			// Scoped to the sheet by passing its SheetId.
			DefinedName definedName = new DefinedName(sheet.Workbook, RepeatedAreaDefinedName, expression, sheet.SheetId);
			sheet.DefinedNames.Add(definedName);
		}
		public static void ClearRange(Worksheet sheet)
		{
			sheet.Workbook.DefinedNames.Remove(RepeatedAreaDefinedName, sheet.SheetId + 1);
		}
		public static CellRangeBase TryGetRange(Worksheet sheet)
		{
			DefinedName definedName;
			if (sheet.DefinedNames.TryGetItemByName(RepeatedAreaDefinedName, out definedName))
				return definedName.GetReferencedRange();
			return null;
		}
		public static CellIntervalRange[] GetColumnAndRowRanges(Worksheet sheet)
		{
			CellRangeBase range = TryGetRange(sheet);
			CellIntervalRange[] result = new CellIntervalRange[2];
			if (range == null)
				return result;
			if (range.RangeType == CellRangeType.UnionRange)
			{
				CellUnion cellUnion = (CellUnion)range;
				// Expects the union's first member to be the column interval and the second the
				// row interval; a member that is not a CellIntervalRange makes the cast throw.
				result[ColumnIndex] = (CellIntervalRange)cellUnion.InnerCellRanges[0];
				result[RowIndex] = (CellIntervalRange)cellUnion.InnerCellRanges[1];
			}
			else if (range is CellIntervalRange)
			{
				CellIntervalRange intervalRange = (CellIntervalRange)range;
				int rangeIndex = intervalRange.IsColumnInterval ? ColumnIndex : RowIndex;
				result[rangeIndex] = intervalRange;
			}
			return result;
		}
		/// <summary>
		/// Pass the column interval first so the union reads back in the order
		/// GetColumnAndRowRanges expects. If both are set, the result is a union on the second
		/// range's worksheet; if one is set, it is returned; if neither is, the result is null.
		/// </summary>
		public static CellRangeBase TryCreateRange(CellIntervalRange firstRange, CellIntervalRange secondRange)
		{
			bool secondRangeExists = secondRange != null;
			bool hasFirstRange = firstRange != null;
			if (hasFirstRange && secondRangeExists)
			{
				CellUnion result = new CellUnion(new System.Collections.Generic.List<CellRangeBase>() { firstRange, secondRange });
				result.Worksheet = secondRange.Worksheet;
				return result;
			}
			return secondRangeExists ? secondRange : firstRange;
		}
		static ParsedExpression CreateExpression(CellRangeBase range)
		{
			ParsedExpression result = new ParsedExpression();
			WorkbookDataContext context = range.Worksheet.Workbook.DataContext;
			// References are built relative to cell (0, 0); the pop in finally keeps the data
			// context's cell stack balanced if building the expression throws.
			context.PushCurrentCell(0, 0);
			try
			{
				BasicExpressionCreatorParameter parameter = BasicExpressionCreatorParameter.ConvertToRelativeRef | BasicExpressionCreatorParameter.ConvertColumnToRelativeRef;
				BasicExpressionCreator.CreateCellRangeExpression(result, range, parameter, OperandDataType.Reference, context);
			}
			finally
			{
				context.PopCurrentCell();
			}
			return result;
		}
	}
}
