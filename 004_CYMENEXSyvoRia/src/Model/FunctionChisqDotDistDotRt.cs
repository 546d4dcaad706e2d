/*
 * Evaluates the right-tail chi-squared probability. It converts x and the degrees of freedom,
 * applies the same range checks as CHISQ.DIST, and subtracts the cumulative result of
 * FunctionChisqDotDist.GetResult from 1. It takes no cumulative flag, so the density guard at x =
 * 0 does not apply here.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	public class FunctionChisqDotDistDotRt : WorksheetFunctionBase {
		#region Static Members
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		#endregion
		public override string Name { get { return "CHISQ.DIST.RT"; } }
		public override int Code { get { return 16486; } }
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
			// Truncated as in CHISQ.DIST, so 0.5 floors to 0 and fails the df < 1 check below.
			double df = Math.Floor(dfValue.NumericValue);
			if ((x < 0d) || (df < 1d) || (df > 10000000000d))
				return VariantValue.ErrorNumber;
			return 1.0 - FunctionChisqDotDist.GetResult(x, df, true);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
}
