/*
 * Evaluates SINGLE, reducing its one argument to a single value. Arrays give their top-left
 * element and scalars pass through. A cell range is resolved against the position of the cell
 * being calculated: GetCellRangeValue picks a cell by matching the current row or column, then
 * reads it through GetCellValue, which turns a missing cell into 0.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model
{
    // Represents the SINGLE function
    public class FunctionSingle : WorksheetFunctionBase
    {
        #region Fields

        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        #endregion

        static FunctionParameterCollection PrepareParameters()
        {
            FunctionParameterCollection collection = new FunctionParameterCollection();
            collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array));
            return collection;
        }

        public override string Name { get { return "SINGLE"; } }

        public override int Code { get { return 16651; } }

        public override FunctionParameterCollection Parameters { get { return functionParameters; } }

        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

        protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context)
        {
            VariantValue value = arguments[0];
            if (value.IsCellRange)
                return GetCellRangeValue(value.CellRangeValue, context);

            // Only element (0, 0) is used, and the rest of the array is ignored.
            if (value.IsArray)
                return value.ArrayValue.GetValue(0, 0);

            return value;
        }

        VariantValue GetCellRangeValue(CellRangeBase rangeBase, WorkbookDataContext context)
        {
            if (rangeBase == null)
                return VariantValue.ErrorNullIntersection;
            // Rejected before the cast below, which requires a plain CellRange.
            if (rangeBase.RangeType == CellRangeType.UnionRange)
                return VariantValue.ErrorInvalidValueInFunction;

            CellRange range = (CellRange)rangeBase;
            CellPosition currentPosition = context.CurrentCellPosition;
            ICellTable cellTable = range.Worksheet;
            // If the range covers the calculating cell's position, the result is 0.0 on the
            // current sheet. On another sheet, the cell at that same position is read.
            if (range.ContainsRange(currentPosition, currentPosition))
            {
                if (cellTable == context.CurrentWorksheet)
                    return 0.0;
                return GetCellValue(cellTable, currentPosition.Column, currentPosition.Row);
            }

            // As named here, isLine means one column wide and isColumn means one row high.
            bool isLine = range.Width == 1;
            bool isColumn = range.Height == 1;
            if (isLine && isColumn)
                return GetCellValue(cellTable, range.LeftColumnIndex, range.TopRowIndex);
            if (isLine)
            {
                // A one-column range yields the cell in the formula's row. B2:B10 evaluated from a
                // cell in row 5 reads B5; from row 12 it falls through to the error.
                if (range.TopRowIndex <= currentPosition.Row && range.BottomRowIndex >= currentPosition.Row)
                    return GetCellValue(cellTable, range.LeftColumnIndex, currentPosition.Row);
            }
            else if (isColumn)
            {
                // A one-row range yields the cell in the formula's column, provided the column
                // lies within the range.
                if (range.LeftColumnIndex <= currentPosition.Column && range.RightColumnIndex >= currentPosition.Column)
                    return GetCellValue(cellTable, currentPosition.Column, range.TopRowIndex);
            }
            // Reached for ranges larger than one cell in both directions, or when the current row
            // or column misses the range.
            return VariantValue.ErrorInvalidValueInFunction;
        }

        VariantValue GetCellValue(ICellTable sheet, int column, int row)
        {
            ICellBase cell = sheet.TryGetCell(column, row);
            // A cell that does not exist reads as 0.0 instead of empty.
            return cell == null ? 0.0 : cell.Value;
        }
    }
}
