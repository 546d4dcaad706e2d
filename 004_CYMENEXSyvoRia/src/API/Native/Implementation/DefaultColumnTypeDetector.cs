/*
 * Picks a name and a .NET type for each column of a data source range. The type comes from the
 * first non-empty or formula cell of that column. Ranges that are not NativeRange, and columns
 * with no such cell, fall back to string.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Model;
using System;
using CellRange = CYMENEX.Spreadsheet.CellRange;
using ModelCellRange = CYMENEX.SyvoRia.Model.CellRange;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	public class DefaultColumnTypeDetector : IDataSourceColumnTypeDetector {
		/// <summary>
		/// Used whenever the column's type cannot be worked out.
		/// </summary>
		readonly Type defaultType = typeof(string);
		public string GetColumnName(int index, int offset, CellRange range) {
			// The name depends only on the index; offset and range are ignored. For example, index
			// 3 gives "Column 3".
			return "Column " + index.ToString();
		}
		public Type GetColumnType(int index, int offset, CellRange range) {
			// Only a NativeRange exposes the model range needed to look at cells, so any other
			// range falls back to string.
			NativeRange nativeRange = range as NativeRange;
			if (nativeRange == null)
				return defaultType;
			ModelCellRange modelRange = nativeRange.ModelRange as ModelCellRange;
			ICell firstExistingCell = FindFirstExistingCell(offset, modelRange);
			if (firstExistingCell == null)
				return defaultType;
			VariantValue value = firstExistingCell.Value;
			NumberFormat actualFormat = firstExistingCell.ActualFormat;
			// Text is checked first, so a numeric value in a cell with a text number format still
			// gives string.
			if (value.IsText || actualFormat.IsText)
				return typeof(string);
			else if (value.IsBoolean)
				return typeof(bool);
			else if (value.IsNumeric) {
				// Time formats are tested before date-time formats, so a numeric cell with a time
				// format gives TimeSpan. Numbers with neither format give double.
				if (actualFormat.IsTime)
					return typeof(TimeSpan);
				else if (actualFormat.IsDateTime)
					return typeof(DateTime);
				return typeof(double);
			}
			return defaultType;
		}
		ICell FindFirstExistingCell(int columnOffset, ModelCellRange range) {
			// Looks only at the single column at columnOffset inside the range, and enumerates
			// only cells that already exist.
			ModelCellRange subRange = range.GetSubColumnRange(columnOffset, columnOffset);
			foreach (ICell cell in subRange.GetExistingCellsEnumerable())
				if (cell.HasFormula || !cell.Value.IsEmpty)
					return cell;
			return null;
		}
	}
}
