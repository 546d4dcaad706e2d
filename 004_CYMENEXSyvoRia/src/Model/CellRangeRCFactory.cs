/*
 * Parses a reference with CellReferenceParser.TryParsePartRC, passing the data context's current
 * column, row and culture. It builds a single cell range, a rectangle, or a column or row
 * interval. TryCreate returns null on failure, and Create turns that null into an
 * ArgumentException.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class CellRangeRCFactory : CellRangeFactory {
		public override CellRange Create(ICellTable workSheet, string reference) {
			CellRange result = TryCreate(workSheet, reference);
			if (result == null)
				throw new ArgumentException("result");
			return result;
		}
		public override CellRange TryCreate(ICellTable workSheet, string reference) {
			// Null or empty text, or text with two or more colons (three parts or more), yields
			// null.
			if (string.IsNullOrEmpty(reference))
				return null;
			string[] cells = reference.Split(':');
			if (cells.Length > 2)
				return null;
			WorkbookDataContext context = workSheet.Workbook.DataContext;
			// For a single part, a full cell gives a one-cell range, a column-only part a
			// one-column interval, and a row-only part a one-row interval. Anything else falls
			// through to null.
			if (cells.Length == 1) {
				CellPosition cell = CellReferenceParser.TryParsePartRC(cells[0], context.CurrentColumnIndex, context.CurrentRowIndex, context.Culture);
				if (cell.IsValid)
					return new CellRange(workSheet, cell, cell);
				else if (cell.IsColumn)
					return CellIntervalRange.CreateColumnInterval(workSheet, cell.Column, cell.ColumnType, cell.Column, cell.ColumnType);
				else if (cell.IsRow)
					return CellIntervalRange.CreateRowInterval(workSheet, cell.Row, cell.RowType, cell.Row, cell.RowType);
			} else {
				CellPosition topLeft = CellReferenceParser.TryParsePartRC(cells[0], context.CurrentColumnIndex, context.CurrentRowIndex, context.Culture);
				CellPosition bottomRight = CellReferenceParser.TryParsePartRC(cells[1], context.CurrentColumnIndex, context.CurrentRowIndex, context.Culture);
				// Both ends must be the same kind. A full cell paired with a column-only part, for
				// example, matches no branch and returns null.
				if (topLeft.IsValid && bottomRight.IsValid)
					return new CellRange(workSheet, topLeft, bottomRight);
				else if (topLeft.IsColumn && bottomRight.IsColumn)
					return CellIntervalRange.CreateColumnInterval(workSheet, topLeft.Column, topLeft.ColumnType, bottomRight.Column, bottomRight.ColumnType);
				else if (topLeft.IsRow && bottomRight.IsRow)
					return CellIntervalRange.CreateRowInterval(workSheet, topLeft.Row, topLeft.RowType, bottomRight.Row, bottomRight.RowType);
			}
			return null;
		}
	}
}
