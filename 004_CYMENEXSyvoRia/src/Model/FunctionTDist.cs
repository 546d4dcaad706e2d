/*
 * Computes TDIST under code 301 as 1 minus FunctionTDotDist.GetResult, doubled for two tails. The
 * arguments are converted to numbers in the order x, degrees of freedom, tails, and any conversion
 * error is returned at once.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model
{
	#region FunctionTDist
	public class FunctionTDist : WorksheetFunctionBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override string Name { get { return "TDIST"; } }
		public override int Code { get { return 301; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue xArg = arguments[0].ToNumeric(context);
			if (xArg.IsError)
				return xArg;
			double x = xArg.NumericValue;
			VariantValue degFreedomArg = arguments[1].ToNumeric(context);
			if (degFreedomArg.IsError)
				return degFreedomArg;
			// Degrees of freedom are floored, so 2.9 becomes 2. Tails is cast to int, which
			// truncates toward zero.
			double degFreedom = Math.Floor(degFreedomArg.NumericValue);
			VariantValue tailsArg = arguments[2].ToNumeric(context);
			if (tailsArg.IsError)
				return tailsArg;
			int tails = (int)tailsArg.NumericValue;
			// Range checks run only after all three conversions succeed, so conversion errors win
			// over the number error.
			if (x < 0 || degFreedom < 1 || degFreedom > 1E+10 || (tails != 1 && tails != 2))
				return VariantValue.ErrorNumber;
			double result = 1 - FunctionTDotDist.GetResult(degFreedom, x);
			// If GetResult gives 0.95, tails 1 returns 0.05 and tails 2 returns 0.1.
			return tails == 1 ? result : 2 * result;
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection parameters = new FunctionParameterCollection();
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			return parameters;
		}
	}
	#endregion
}
