/*
 * Evaluates IFS: arguments are read as condition/value pairs, and the value of the first true
 * condition is returned, or ErrorValueNotAvailable when none is true. EvaluateCore walks scalar
 * pairs. Once a condition is an array, EvaluateArray takes over from that pair onward. It sizes a
 * result grid with CreateArray and fills each cell by rescanning the pairs element by element
 * through TrySetArrayValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.SyvoRia.Model
{
    // Represents the logical function IFS
    public class FunctionIfs : WorksheetFunctionBase
    {
        #region Fields
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();
        #endregion
        public override string Name { get { return "IFS"; } }

        public override int Code { get { return 16508; } }

        public override FunctionParameterCollection Parameters { get { return functionParameters; } }

        public override OperandDataType ReturnDataType { get { return OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array; } }

        protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context)
        {
            // Stepping by two up to Count - 1 pairs each condition with its successor, so a lone
            // trailing argument is never tested. With 5 arguments, i is 0 and then 2.
            for (int i = 0; i < arguments.Count - 1; i += 2)
            {
                VariantValue condition = arguments[i];
                VariantValue valueIfCorrect = arguments[i + 1];
                // Earlier pairs were scalar and false, so the array path resumes at i without
                // them.
                if (condition.IsArray)
                    return EvaluateArray(arguments, context, i);
                VariantValue conditionAsBoolean = condition.ToBoolean(context);
                // A condition that converts to an error ends the scan at once, even if a later
                // condition would be true.
                if (conditionAsBoolean.IsError)
                    return conditionAsBoolean;

                if (conditionAsBoolean.BooleanValue)
                {
                    return valueIfCorrect;
                }
            }

            // Reached when every complete pair's condition is false.
            return VariantValue.ErrorValueNotAvailable;
        }

        VariantValue EvaluateArray(IList<VariantValue> arguments, WorkbookDataContext context, int conditionIndex)
        {
            VariantArray array = CreateArray(arguments, conditionIndex);
            for (int j = 0; j < array.Height; j++)
            {
                for (int k = 0; k < array.Width; k++)
                {
                    bool isSetValue = false;
                    // Restarts from the first array condition for each cell, and the first pair
                    // that settles the cell wins.
                    for (int i = conditionIndex; i < arguments.Count - 1; i += 2)
                    {
                        VariantValue condition = arguments[i];
                        VariantValue valueIfCorrect = arguments[i + 1];
                        // This is checked only when the pair is reached for a cell. A union range
                        // in a later pair therefore matters only if some cell gets past all
                        // earlier pairs.
                        if (valueIfCorrect.IsCellRange &&
                            valueIfCorrect.CellRangeValue.RangeType == CellRangeType.UnionRange)
                            return VariantValue.ErrorInvalidValueInFunction;
                        // A scalar condition is reused for every cell, while an array condition is
                        // read at row j, column k.
                        if (condition.IsArray)
                            condition = condition.ArrayValue.GetValue(j, k);
                        if (TrySetArrayValue(array, condition, context, arguments[i + 1], j, k))
                        {
                            isSetValue = true;
                            break;
                        }
                    }

                    // A cell with no true condition gets ErrorValueNotAvailable, matching the
                    // scalar result.
                    if (!isSetValue) array.SetValue(j, k, VariantValue.ErrorValueNotAvailable);
                }
            }
            return VariantValue.FromArray(array);
        }

        VariantArray CreateArray(IList<VariantValue> arguments, int conditionIndex)
        {
            int maxWidth = 0;
            int maxHeight = 0;
            // Unlike the pair loops, this scans to Count, so a trailing unpaired argument can
            // still widen the grid. A condition array 1 wide and 3 high plus a range 4 wide and 1
            // high give a grid 4 wide and 3 high.
            for (int i = conditionIndex; i < arguments.Count; i++)
            {
                VariantValue arg = arguments[i];

                if (arg.IsArray)
                {
                    maxWidth = Math.Max(maxWidth, arg.ArrayValue.Width);
                    maxHeight = Math.Max(maxHeight, arg.ArrayValue.Height);
                }
                if (arg.IsCellRange)
                {
                    maxWidth = Math.Max(maxWidth, arg.CellRangeValue.Width);
                    maxHeight = Math.Max(maxHeight, arg.CellRangeValue.Height);
                }
            }

            return VariantArray.Create(maxWidth, maxHeight);
        }

        bool TrySetArrayValue(VariantArray array, VariantValue condition, WorkbookDataContext context, VariantValue valueIfCorrect, int j, int k)
        {
            // A conversion error counts as settling the cell: the error is stored and later pairs
            // are skipped for this cell.
            if (condition.ToBoolean(context).IsError)
            {
                array.SetValue(j, k, condition.ToBoolean(context));
                return true;
            }

            if (condition.ToBoolean(context).BooleanValue)
            {
                // An array value is read by (row j, column k). A range is read through
                // GetCellValueRelative(k, j), column first. A scalar value fills the cell as is.
                if (valueIfCorrect.IsArray)
                    array.SetValue(j, k, valueIfCorrect.ArrayValue.GetValue(j, k));
                else if (valueIfCorrect.IsCellRange)
                    array.SetValue(j, k, valueIfCorrect.CellRangeValue.GetCellValueRelative(k, j));
                else
                    array.SetValue(j, k, valueIfCorrect);
                return true;
            }

            return false;
        }

        protected override Dimension EvaluateDimensionCore(IList<Dimension> arguments, bool throwIfUnexpectedReturnType = true)
        {
            // The result dimension is taken from the first condition alone.
            return arguments[0];
        }

        static FunctionParameterCollection PrepareParameters()
        {
            FunctionParameterCollection collection = new FunctionParameterCollection();
            collection.Add(new FunctionParameter(OperandDataType.ValueOrArray));
            collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array, FunctionParameterOption.DoNotDereferenceEmptyValueAsZero));
            // After the required first pair come 127 optional pairs, 256 parameters in all. Value
            // slots keep empty values from being dereferenced as zero.
            for (int i = 0; i < 127; i++)
            {
                collection.Add(new FunctionParameter(OperandDataType.ValueOrArray, FunctionParameterOption.NonRequiredUnlimited));
                collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array, FunctionParameterOption.NonRequiredUnlimited | FunctionParameterOption.DoNotDereferenceEmptyValueAsZero));
            }
            return collection;
        }
    }
}
