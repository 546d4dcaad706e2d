/*
 * Implements the worksheet ASIN function for one numeric argument. GetNumericResult returns the
 * arcsine in radians, and gives VariantValue.ErrorNumber when the argument is outside [-1, 1].
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class FunctionAsin : WorksheetFunctionSingleDoubleArgumentBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();

		public override string Name { get { return "ASIN"; } }
		public override int Code { get { return 98; } }

		public override FunctionParameterCollection Parameters { get { return functionParameters; } }

		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

		protected override VariantValue GetNumericResult(double argument) {
			// Math.Asin returns NaN outside [-1, 1], so an input such as -2 is mapped to
			// ErrorNumber before that can happen.
			if (argument >= -1 && argument <= 1)
				return Math.Asin(argument);
			else
				return VariantValue.ErrorNumber;
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
}
