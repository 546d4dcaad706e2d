/*
 * Implements the worksheet FACT function. EvaluateArgument converts the argument to a number,
 * rejects negatives and anything above maxValue, and truncates it to an integer. GetNumericResult
 * computes n! as the exponential of FunctionGammaLn.GetResult(n + 1).
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class FunctionFact : WorksheetNumericFunctionSingleArgumentBase {
		/// <summary>
		/// 170 is the largest n whose factorial fits in a double; 171! exceeds double.MaxValue.
		/// </summary>
		const int maxValue = 170;
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();

		public override string Name { get { return "FACT"; } }
		public override int Code { get { return 184; } }

		public override FunctionParameterCollection Parameters { get { return functionParameters; } }

		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

		protected override double GetNumericResult(double argument) {
			return Math.Exp(FunctionGammaLn.GetResult(argument + 1));
		}
		protected override VariantValue EvaluateArgument(VariantValue argument, WorkbookDataContext context) {
			argument = argument.ToNumeric(context);
			if (argument.IsError)
				return argument;
			double numericArgument = argument.NumericValue;
			// The sign is checked before truncation. Otherwise -0.5 would truncate to 0 and
			// wrongly produce 1.
			if (numericArgument < 0)
				return VariantValue.ErrorNumber;
			// The fractional part is dropped, so 4.9 becomes 4 and gives 24.
			int integerPart = (int)numericArgument;
			if (integerPart > maxValue)
				return VariantValue.ErrorNumber;
			return base.EvaluateArgument(integerPart, context);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
}
