/*
 * Evaluates the inverse of the cumulative chi-squared distribution. EvaluateCore converts and
 * checks the probability and the truncated degrees of freedom, then calls the virtual GetResult.
 * GetResult handles the endpoints and the upper df limit before GetResultCore computes the
 * quantile through the gamma inverse. FunctionChisqDotInvDotRt overrides GetResult to reuse this
 * path for right-tail probabilities.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class FunctionChisqDotInv : WorksheetFunctionBase {
		#region Static Members
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		#endregion
		public override string Name { get { return "CHISQ.INV"; } }
		public override int Code { get { return 16487; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue probabilityValue = arguments[0].ToNumeric(context);
			if (probabilityValue.IsError)
				return probabilityValue;
			double probability = probabilityValue.NumericValue;
			VariantValue dfValue = arguments[1].ToNumeric(context);
			if (dfValue.IsError)
				return dfValue;
			double df = Math.Floor(dfValue.NumericValue);
			// Probabilities 0 and 1 pass this check on purpose. GetResult handles them, so a
			// subclass can treat them differently, and it also applies the df upper bound.
			if ((probability < 0d) || (probability > 1d) || (df < 1d))
				return VariantValue.ErrorNumber;
			return GetResult(df, probability);
		}
		protected virtual VariantValue GetResult(double degreeFreedom, double probability) {
			if (probability == 1.0 || degreeFreedom > 10000000000.0)
				return VariantValue.ErrorNumber;
			else if (probability == 0.0)
				return 0.0;
			else
				return GetResultCore(degreeFreedom, probability);
		}
		/// <summary>
		/// Doubles the gamma inverse taken with df/2 and 1.0, which undoes the x/2 mapping used by
		/// CHISQ.DIST.
		/// </summary>
		double GetResultCore(double degreeFreedom, double probability) {
			return 2.0 * FunctionGammaDotInv.GetResult(degreeFreedom / 2.0, 1.0, probability);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
}
