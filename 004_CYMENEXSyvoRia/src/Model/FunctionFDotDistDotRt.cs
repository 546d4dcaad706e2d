/*
 * Evaluates the F.DIST.RT worksheet function by converting its three arguments to numbers in
 * order, returning the first conversion error unchanged. Both degrees of freedom are rounded down
 * with Math.Floor before the range checks, and out-of-range input yields the number error. The
 * result is one minus FunctionFDotDist.GetResult for the same values.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region FunctionFDotDistDotRt
	public class FunctionFDotDistDotRt : WorksheetFunctionBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override string Name { get { return "F.DIST.RT"; } }
		public override int Code { get { return 16471; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue value1 = arguments[0].ToNumeric(context);
			if (value1.IsError)
				return value1;
			double x = value1.NumericValue;
			value1 = arguments[1].ToNumeric(context);
			if (value1.IsError)
				return value1;
			double degreesFreedom1 = Math.Floor(value1.NumericValue);
			value1 = arguments[2].ToNumeric(context);
			if (value1.IsError)
				return value1;
			double degreesFreedom2 = Math.Floor(value1.NumericValue);
			// The checks use the floored values, so a degrees-of-freedom argument of 1.9 becomes 1
			// and passes, while 0.5 becomes 0 and fails.
			if (x < 0.0 || degreesFreedom1 < 1.0 || degreesFreedom2 < 1.0 || degreesFreedom1 > 1e+10 || degreesFreedom2 > 1e+10)
				return VariantValue.ErrorNumber;
			// GetResult takes the two degrees of freedom first and x last, which differs from the
			// argument order.
			return 1.0 - FunctionFDotDist.GetResult(degreesFreedom1, degreesFreedom2, x);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
	#endregion
}
