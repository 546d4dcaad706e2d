/*
 * Evaluates SWITCH: the first argument is compared with each candidate in turn. The result paired
 * with the first equal candidate is returned; otherwise the trailing default, or
 * ErrorValueNotAvailable if there is none. GetResult handles a scalar expression. An array
 * expression, or the first array candidate met in GetResult, leads to ProcessArrayCondition. That
 * method builds a grid, and GetArrayResult and PrepareArrayValue fill each cell with the matching
 * element of each array or range argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.SyvoRia.Model
{
    // Represents the logical function SWITCH
    public class FunctionSwitch : WorksheetFunctionBase
    {
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        public override string Name { get { return "SWITCH"; } }

        public override int Code { get { return 16507; } }

        public override FunctionParameterCollection Parameters { get { return functionParameters; } }

        public override OperandDataType ReturnDataType { get { return OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array; } }

        protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context)
        {
            VariantValue expression = arguments[0];
            // An even count leaves the last argument unpaired as the default.
            // SWITCH(x,1,"a",2,"b","z") has 6 arguments, so "z" is the default; with 5 arguments
            // there is none.
            VariantValue defaultValue = arguments.Count % 2 == 0
                ? arguments[arguments.Count - 1]
                : VariantValue.ErrorValueNotAvailable;

            // An error expression is returned before any candidate is examined.
            if (expression.IsError)
                return expression;
            // Index 1 is the first candidate, so matching covers all pairs.
            if (expression.IsArray)
                return ProcessArrayCondition(expression, arguments, 1, defaultValue, context);

            return GetResult(expression, arguments, defaultValue, context);
        }

        VariantValue ProcessArrayCondition(VariantValue condition, IList<VariantValue> values, int arrayIndex, VariantValue defaultValue, WorkbookDataContext context)
        {
            int maxWidth = 0;
            int maxHeight = 0;
            // Sizing covers every argument, including the expression and default. Union ranges are
            // skipped here and turn into errors later in PrepareArrayValue.
            for (int i = 0; i < values.Count; i++)
            {
                if (values[i].IsCellRange && values[i].CellRangeValue.RangeType != CellRangeType.UnionRange)
                {
                    maxWidth = Math.Max(values[i].CellRangeValue.Width, maxWidth);
                    maxHeight = Math.Max(values[i].CellRangeValue.Height, maxHeight);
                }

                if (values[i].IsArray)
                {
                    maxWidth = Math.Max(values[i].ArrayValue.Width, maxWidth);
                    maxHeight = Math.Max(values[i].ArrayValue.Height, maxHeight);
                }
            }

            VariantArray result = VariantArray.Create(maxWidth, maxHeight);

            for (int j = 0; j < result.Height; j++)
            {
                for (int k = 0; k < result.Width; k++)
                {
                    VariantValue itemValue = condition.ArrayValue.GetValue(j, k);
                    // An error element of the condition is copied straight into that cell.
                    if (itemValue.IsError)
                        result.SetValue(j, k, itemValue);
                    else
                        result.SetValue(j, k, GetArrayResult(itemValue, j, k, values, arrayIndex, defaultValue, context));
                }
            }
            return VariantValue.FromArray(result);
        }

        VariantValue GetArrayResult(VariantValue condition, int y, int x, IList<VariantValue> values, int arrayIndex, VariantValue defaultValue, WorkbookDataContext context)
        {
            // Same pair stepping as GetResult. For 6 arguments, i is 1 and 3, so the default at
            // index 5 is never a candidate.
            for (int i = arrayIndex; i < values.Count - 1; i += 2)
            {
                VariantValue variant = PrepareArrayValue(values[i], y, x);
                // An error candidate at this cell stops matching and becomes the cell's value.
                if (variant.IsError)
                    return variant;
                if (context.AreEqual(condition, variant))
                {
                    return PrepareArrayValue(values[i + 1], y, x);
                }
            }

            // An array or range default is read at the same cell, while a scalar default fills
            // every unmatched cell.
            return PrepareArrayValue(defaultValue, y, x);
        }

        VariantValue PrepareArrayValue(VariantValue value, int y, int x)
        {
            if (value.IsCellRange)
            {
                if (value.CellRangeValue.RangeType == CellRangeType.UnionRange)
                    return VariantValue.ErrorInvalidValueInFunction;
                // Ranges take column then row and arrays take row then column, so both read the
                // same relative cell.
                return value.CellRangeValue.GetCellValueRelative(x, y);
            }

            if (value.IsArray)
                return value.ArrayValue.GetValue(y, x);
            return value;
        }

        VariantValue GetResult(VariantValue condition, IList<VariantValue> values, VariantValue defaultValue, WorkbookDataContext context)
        {
            for (int i = 1; i < values.Count - 1; i += 2)
            {
                VariantValue priceCondition = values[i];
                VariantValue priceResult = values[i + 1];
                // An error candidate is returned as soon as it is reached, before later candidates
                // are compared.
                if (priceCondition.IsError)
                    return priceCondition;

                if (priceCondition.IsArray)
                    return ProcessArrayCondition(new VariantValue[1, 1] { { condition } }, values, i, defaultValue, context);

                if (context.AreEqual(condition, priceCondition))
                    return priceResult;
            }
            return defaultValue;
        }

        static FunctionParameterCollection PrepareParameters()
        {
            FunctionParameterCollection collection = new FunctionParameterCollection();
            // The expression, first candidate and first result are required. One optional pair and
            // 125 unlimited pairs follow, for 255 parameters in all.
            collection.Add(new FunctionParameter(OperandDataType.ValueOrArray));
            collection.Add(new FunctionParameter(OperandDataType.ValueOrArray));
            collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array));
            collection.Add(new FunctionParameter(OperandDataType.ValueOrArray, FunctionParameterOption.NonRequired));
            collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array, FunctionParameterOption.NonRequired));
            for (int i = 0; i < 125; i++)
            {
                collection.Add(new FunctionParameter(OperandDataType.ValueOrArray, FunctionParameterOption.NonRequiredUnlimited));
                collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array, FunctionParameterOption.NonRequiredUnlimited));
            }
            return collection;
        }

        protected override Dimension EvaluateDimensionCore(IList<Dimension> arguments, bool throwIfUnexpectedReturnType = true)
        {
            // The result dimension follows the expression alone.
            return arguments[0];
        }
    }
}
