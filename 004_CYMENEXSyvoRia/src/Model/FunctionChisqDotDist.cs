/*
 * Evaluates the chi-squared distribution for a worksheet formula. EvaluateCore converts x, the
 * degrees of freedom and the cumulative flag in that order, and returns the first conversion error
 * unchanged. It then checks ranges and passes the values to GetResult, which reuses the gamma
 * distribution routine. GetResult is internal and static so that the right-tailed variant can call
 * it with cumulative set to true.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class FunctionChisqDotDist : WorksheetFunctionBase {
		#region Static Members
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		#endregion
		public override string Name { get { return "CHISQ.DIST"; } }
		public override int Code { get { return 16485; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			var xValue = arguments[0].ToNumeric(context);
			if (xValue.IsError)
				return xValue;
			double x = xValue.NumericValue;
			VariantValue dfValue = arguments[1].ToNumeric(context);
			if (dfValue.IsError)
				return dfValue;
			// Degrees of freedom are truncated, so 2.9 becomes 2, and the range checks below see
			// the truncated value.
			double df = Math.Floor(dfValue.NumericValue);
			VariantValue cumulativeValue = arguments[2].ToBoolean(context);
			if (cumulativeValue.IsError)
				return cumulativeValue;
			bool cumulative = cumulativeValue.BooleanValue;
			if ((x < 0d) || (df < 1d) || (df > 10000000000d)) return VariantValue.ErrorNumber;
			// After truncation, df below 2 can only mean df 1, where the density at zero is
			// unbounded, so that case is rejected.
			if (!cumulative && x == 0.0 && df < 2.0)
				return VariantValue.ErrorNumber;
			return GetResult(x, df, cumulative);
		}
		/// <summary>
		/// Passes df/2, 1.0 and x/2 to the gamma routine. Because x is halved, the density it
		/// returns must be halved too, while the cumulative probability needs no rescaling.
		/// </summary>
		internal static double GetResult(double x, double df, bool cumulative) {
			if (cumulative)
				return FunctionGammaDotDist.GetResult(df / 2.0, 1.0, x / 2.0, cumulative);
			else
				return FunctionGammaDotDist.GetResult(df / 2.0, 1.0, x / 2.0, cumulative) / 2.0;
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
}
