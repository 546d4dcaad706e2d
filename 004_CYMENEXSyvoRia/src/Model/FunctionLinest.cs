/*
 * Evaluates LINEST. Only the known-y argument is required. Known-x, the intercept flag and the
 * statistics flag are optional, and each is read only when every earlier argument is present. Each
 * flag goes through PrepareArgument: an error from it ends evaluation, and an empty flag keeps its
 * default. The regression, returned as an array, comes from RegressionMath.GetLinest through the
 * virtual GetResult, which a derived class can override.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region FunctionLinest
	public class FunctionLinest : WorksheetFunctionBase {
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection parameters = new FunctionParameterCollection();
			parameters.Add(new FunctionParameter (OperandDataType.Reference | OperandDataType.Array));
			parameters.Add(new FunctionParameter (OperandDataType.Reference | OperandDataType.Array, FunctionParameterOption.NonRequired));
			parameters.Add(new FunctionParameter (OperandDataType.Reference | OperandDataType.Value, FunctionParameterOption.NonRequired));
			parameters.Add(new FunctionParameter (OperandDataType.Reference | OperandDataType.Value, FunctionParameterOption.NonRequired));
			return parameters;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override string Name { get { return "LINEST"; } }
		public override int Code { get { return 49; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Array; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue yRange = arguments[0];
			// These defaults apply when an argument is omitted or empty: no x range
			// (VariantValue.Empty), an intercept is fitted, and no extra statistics are returned.
			VariantValue xRange = VariantValue.Empty;
			bool hasIntercept = true;
			bool hasAdditionalStatistics = false;
			if (arguments.Count > 1) {
				xRange = arguments[1];
				if (arguments.Count > 2) {
					VariantValue hasInterceptArgument = PrepareArgument(arguments[2], context);
					if (hasInterceptArgument.IsError)
						return hasInterceptArgument;
					// An empty flag leaves the default in place, so an explicitly blank intercept
					// argument still fits an intercept.
					if (!hasInterceptArgument.IsEmpty)
						hasIntercept = hasInterceptArgument.BooleanValue;
					if (arguments.Count > 3) {
						VariantValue hasAdditionalStatisticsArgument = PrepareArgument(arguments[3], context);
						if (hasAdditionalStatisticsArgument.IsError)
							return hasAdditionalStatisticsArgument;
						if (!hasAdditionalStatisticsArgument.IsEmpty)
							hasAdditionalStatistics = hasAdditionalStatisticsArgument.BooleanValue;
					}
				}
			}
			return GetResult(yRange, xRange, hasIntercept, hasAdditionalStatistics);
		}
		/// <summary>
		/// Errors and empty values are returned unchanged so the caller can tell them apart. Any
		/// other value is converted to a boolean. A failed conversion becomes
		/// ErrorInvalidValueInFunction, except ErrorGettingData, which is passed through unchanged.
		/// </summary>
		VariantValue PrepareArgument(VariantValue argument, WorkbookDataContext context) {
			if (!argument.IsError && !argument.IsEmpty) {
				argument = argument.ToBoolean(context);
				if (argument.IsError && argument != VariantValue.ErrorGettingData)
					argument = VariantValue.ErrorInvalidValueInFunction;
			}
			return argument;
		}
		/// <summary>
		/// Virtual hook that receives the raw y and x values, not numeric arrays, and leaves shape
		/// checks and conversion to RegressionMath.GetLinest.
		/// </summary>
		protected virtual VariantValue GetResult(VariantValue knownY, VariantValue knownX, bool hasIntercept, bool hasAdditionalStatistics) {
			return RegressionMath.GetLinest(knownY, knownX, hasIntercept, hasAdditionalStatistics);
		}
	}
	#endregion
}
