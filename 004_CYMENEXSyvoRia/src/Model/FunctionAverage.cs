/*
 * AVERAGE takes one required argument and any number of further ones, each a reference, value or
 * array, and creates a FunctionAverageResult for each evaluation. That result object filters
 * incoming values, converts the accepted ones to numbers, keeps a running count and total, and
 * divides them for the final value. FunctionAverageIfResult keeps this accumulation and changes
 * only the filter.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	#region FunctionAverage
	public class FunctionAverage : WorksheetGenericFunctionBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array, FunctionParameterOption.NonRequiredUnlimited));
			return result;
		}

		#region Properties
		public override string Name { get { return "AVERAGE"; } }
		public override int Code { get { return 5; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		#endregion
		protected override FunctionResult CreateInitialFunctionResult(WorkbookDataContext context) {
			return new FunctionAverageResult(context);
		}
	}
	public class FunctionAverageResult : FunctionResult {
		int count;
		double total;
		public FunctionAverageResult(WorkbookDataContext context) : base(context) { }
		protected int Count { get { return count; } }
		public override bool ShouldProcessValueCore(VariantValue value) {
			// Inside arrays and ranges, errors are accepted only when ProcessErrorValues is false,
			// and other non-numeric values such as text are skipped. Directly passed arguments all
			// go on to conversion.
			if (ArrayOrRangeProcessing) { 
				if (value.IsError)
					return !ProcessErrorValues;
				else
					return value.IsNumeric;
			}
			return true;
		}
		public override VariantValue ConvertValue(VariantValue value) {
			return value.ToNumeric(Context);
		}
		public override bool ProcessConvertedValue(VariantValue value) {
			count++;
			total += value.NumericValue;
			return true;
		}
		public override VariantValue GetFinalValue() {
			// With nothing counted the result is a division-by-zero error. Otherwise 2, 4 and 9
			// give a total of 15 and a count of 3, so the average is 5.
			if (count == 0)
				return VariantValue.ErrorDivisionByZero;
			else
				return total / count;
		}
	}
	#endregion
	public class FunctionAverageIfResult : FunctionAverageResult {
		public FunctionAverageIfResult(WorkbookDataContext context) : base(context) { }
		public override bool ShouldProcessValueCore(VariantValue value) {
			// Range and array values are accepted when numeric or an error, whatever
			// ProcessErrorValues says. Direct values are accepted unless they are empty.
			if (ArrayOrRangeProcessing)
				return value.IsNumeric || value.IsError;
			return !value.IsEmpty;
		}
	}
}
