/*
 * Evaluates EXPON.DIST. The first two arguments are converted to numbers and the third to a
 * boolean, and the first conversion error is returned as is. Otherwise x below 0 or lambda not
 * above 0 gives a number error, and valid input is passed to GetResult.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region FunctionExponDotDist
	public class FunctionExponDotDist : WorksheetFunctionBase {
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection parameters = new FunctionParameterCollection();
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			return parameters;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override string Name { get { return "EXPON.DIST"; } }
		public override int Code { get { return 16500; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue result = arguments[0].ToNumeric(context);
			if (result.IsError)
				return result;
			double x = result.NumericValue;
			result = arguments[1].ToNumeric(context);
			if (result.IsError)
				return result;
			double lambda = result.NumericValue;
			result = arguments[2].ToBoolean(context);
			if (result.IsError)
				return result;
			bool cumulative = result.BooleanValue;
			// x = 0 is accepted, but lambda must be strictly positive because 1 / lambda is taken
			// later; for example, x = 0 with lambda = 0 gives ErrorNumber.
			if (x >= 0 && lambda > 0)
				return GetResult(x, lambda, cumulative);
			else
				return VariantValue.ErrorNumber;
		}
		protected VariantValue GetResult(double x, double lambda, bool cumulative) {
			// The density at zero is lambda·e⁰ = lambda, so for lambda = 2 this returns 2 without
			// the gamma call.
			if (!cumulative && x == 0)
				return lambda;
			// An exponential distribution with rate lambda is the gamma distribution with shape 1
			// and scale 1 / lambda, and this call passes 1, 1 / lambda, x and the cumulative flag.
			return FunctionGammaDotDist.GetResult(1, 1 / lambda, x, cumulative);
		}
	}
	#endregion
}
