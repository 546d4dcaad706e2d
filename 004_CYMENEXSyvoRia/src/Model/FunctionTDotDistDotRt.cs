/*
 * Evaluates T.DIST.RT from two arguments, x and the degrees of freedom. Each argument is converted
 * with ToNumeric, and the first conversion error is returned as is. The degrees of freedom are
 * range-checked before calling the virtual GetResult, which subclasses override while keeping this
 * argument handling. The parameter list is built once and shared by every instance.
 */
using System.Collections.Generic;
using System;

namespace CYMENEX.SyvoRia.Model {
	#region FunctionTDotDistDotRt
	public class FunctionTDotDistDotRt : WorksheetFunctionBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		#region Properties
		public override string Name { get { return "T.DIST.RT"; } }
		public override int Code { get { return 16480; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		#endregion
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue number = arguments[0].ToNumeric(context);
			double x, degreeFreedom;
			if (number.IsError)
				return number;
			x = number.NumericValue;
			number = arguments[1].ToNumeric(context);
			if (number.IsError)
				return number;
			// Fractional degrees are truncated downward, so 2.9 becomes 2, and 0.5 becomes 0 and
			// is then rejected by the range check.
			degreeFreedom = Math.Floor(number.NumericValue);
			if (degreeFreedom < 1 || degreeFreedom > 1e10)
				return VariantValue.ErrorNumber;
			return GetResult(degreeFreedom, x);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		/// <summary>
		/// Returns one minus FunctionTDotDist.GetResult for the same arguments. FunctionTDotDist2t
		/// overrides this and doubles the value.
		/// </summary>
		protected virtual VariantValue GetResult(double degreeFreedom, double x) {
			return 1 - FunctionTDotDist.GetResult(degreeFreedom, x);
		}
	}
	#endregion
}
