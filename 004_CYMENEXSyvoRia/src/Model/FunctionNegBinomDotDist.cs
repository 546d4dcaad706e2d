/*
 * Evaluates NEGBINOM.DIST. The first three arguments are converted to numbers and the fourth to a
 * boolean, and the first conversion error is returned. Out-of-range input gives ErrorNumber. Valid
 * input yields either a cumulative value from FunctionBetaDist or a point probability. The point
 * probability uses a combination formula for small inputs and a difference of two beta values for
 * large ones.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region FunctionNegBinomDotDist
	public class FunctionNegBinomDotDist : WorksheetFunctionBase {
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection parameters = new FunctionParameterCollection();
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			return parameters;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override string Name { get { return "NEGBINOM.DIST"; } }
		public override int Code { get { return 16492; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue result = arguments[0].ToNumeric(context);
			if (result.IsError)
				return result;
			// The cast truncates toward zero, so 2.9 failures is treated as 2; successes on the
			// next lines are truncated the same way.
			int failures = (int)result.NumericValue;
			result = arguments[1].ToNumeric(context);
			if (result.IsError)
				return result;
			int successes = (int)result.NumericValue;
			result = arguments[2].ToNumeric(context);
			if (result.IsError)
				return result;
			double probability = result.NumericValue;
			result = arguments[3].ToBoolean(context);
			if (result.IsError)
				return result;
			bool cumulative = result.BooleanValue;
			// Input is valid only with at least zero failures, at least one success and a
			// probability strictly between 0 and 1; for example, probability 1 gives ErrorNumber.
			if ((failures >= 0) && (successes >= 1) && (probability > 0) && (probability < 1))
				return GetResult(failures, successes, probability, cumulative);
			else
				return VariantValue.ErrorNumber;
		}
		protected VariantValue GetResult(int failures, int successes, double probability, bool cumulative) {
			if (cumulative) {
				double negBinom = 1 - FunctionBetaDist.GetResult(failures + 1, successes, 1 - probability);
				// A cumulative result whose magnitude is at most 1.1102230246251565e-16 is
				// returned as exactly 0 rather than as a tiny or negative remainder of 1 − beta.
				return Math.Abs(negBinom) <= 1.1102230246251565e-16 ? 0 : negBinom;
			}
			else
				return GetNegBinom(failures, successes, probability);
		}
		double GetNegBinom(int failures, int successes, double probability) {
			const int limitValue = 1000;
			// When failures × successes exceeds 1000, the point value is taken as the difference
			// of two beta values instead of the combination product.
			if (failures * successes > limitValue)
				return FunctionBetaDist.GetResult(failures, successes, 1 - probability) - FunctionBetaDist.GetResult(failures + 1, successes, 1 - probability);
			else
				return FunctionCombin.GetResult(failures + successes - 1, failures) * Math.Pow(probability, successes) * Math.Pow(1 - probability, failures);
		}
	}
	#endregion
}
