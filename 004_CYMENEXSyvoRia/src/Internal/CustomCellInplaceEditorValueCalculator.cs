/*
 * Evaluates a parsed expression against the active worksheet and turns the result into a list of
 * strings for a custom in-place editor. The expression is evaluated with a resolved active-cell
 * position as the current cell and relative to it. A text result is split on the list separator,
 * and a cell-range result yields the text of its non-empty existing cells, optionally only the
 * visible ones. An error result gives an empty list.
 */
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Internal {
	#region CustomCellInplaceEditorValueCalculator
	public static class CustomCellInplaceEditorValueCalculator {
		#region Public methods
		public static List<string> CalculateValues(ParsedExpression expression, Worksheet activeSheet, bool useOnlyVisibleDataRange) {
			List<string> values = new List<string>();
			WorkbookDataContext context = activeSheet.DataContext;
			CellPosition position = activeSheet.Selection.ActiveCell;
			// The active cell is replaced by the top-left of the range the selection reports for
			// it. An invalid position pushes a null cell instead.
			position = activeSheet.Selection.GetActualCellRange(position).TopLeft;
			if (position.IsValid)
				context.PushCurrentCell(position);
			else
				context.PushCurrentCell((ICell)null);
			context.PushCurrentWorksheet(activeSheet);
			try {
				context.PushRelativeToCurrentCell(true);
				VariantValue value = expression.Evaluate(context);
				if (value.IsError)
					return values;
				values = CalculateValuesCore(value, context, useOnlyVisibleDataRange);
			}
			finally {
				context.PopCurrentCell();
				context.PopRelativeToCurrentCell();
				context.PopCurrentWorksheet();
			}
			return values;
		}
		#endregion
		static List<string> CalculateValuesCore(VariantValue variantValue, WorkbookDataContext dataContext, bool useOnlyVisibleDataRange) {
			if (variantValue.IsText)
				return CalculateTextValues(variantValue, dataContext);
			else {
				// Any result that is not text is taken to be a cell range.
				System.Diagnostics.Debug.Assert(variantValue.IsCellRange);
				return CalculateRangeValues(variantValue.CellRangeValue, useOnlyVisibleDataRange);
			}
		}
		static List<string> CalculateTextValues(VariantValue variantValue, WorkbookDataContext dataContext) {
			List<string> result = new List<string>();
			string value = variantValue.GetTextValue(dataContext.Workbook.SharedStringTable);
			string[] strValues = DataValidationListParser.GetValuesArray(value, dataContext.GetListSeparator());
			for (int i = 0; i < strValues.Length; i++) {
				// Each piece is trimmed and dropped if empty, so pieces "a", " ", "b" yield "a"
				// and "b".
				string s = strValues[i].Trim();
				if (!string.IsNullOrEmpty(s))
					result.Add(s);
			}
			return result;
		}
		static List<string> CalculateRangeValues(CellRangeBase cellRange, bool useOnlyVisibleDataRange) {
			List<string> values = new List<string>();
			// A range with no worksheet yields an empty list.
			if (cellRange.Worksheet == null)
				return values;
			IEnumerator<ICellBase> enumerator;
			if (useOnlyVisibleDataRange)
				enumerator = new CellRangeExistingVisibleCellsEnumerator(cellRange.Worksheet, cellRange.TopLeft, cellRange.BottomRight);
			else
				enumerator = cellRange.GetExistingCellsEnumerator(false);
			while (enumerator.MoveNext()) {
				ICell cell = enumerator.Current as ICell;
				// Entries that are not ICell, or whose value is Empty, are skipped. The other
				// cells contribute their displayed Text, in enumeration order.
				if (cell == null || cell.Value == CYMENEX.SyvoRia.Model.VariantValue.Empty)
					continue;
				values.Add(cell.Text);
			}
			return values;
		}
	}
	#endregion
}
