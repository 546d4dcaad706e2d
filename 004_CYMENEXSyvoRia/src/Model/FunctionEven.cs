/*
 * Implements the worksheet EVEN function. GetNumericResult rounds its number away from zero to the
 * nearest even integer.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class FunctionEven : WorksheetNumericFunctionSingleArgumentBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();

		public override string Name { get { return "EVEN"; } }
		public override int Code { get { return 279; } }

		public override FunctionParameterCollection Parameters { get { return functionParameters; } }

		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

		protected override double GetNumericResult(double argument) {
			// Only even integers, including zero, pass this test. 2.5 % 2 is 0.5, so fractional
			// values fall through to the rounding line.
			if (argument % 2 == 0)
				return argument;
			// Positive values round up and negative values round down. For example, 3 gives
			// Floor(2.5)*2 = 4, 2.5 gives Floor(2.25)*2 = 4, and -3 gives Floor(-1.5)*2 = -4.
			return argument > 0 ? Math.Floor(argument / 2 + 1) * 2 : Math.Floor(argument / 2) * 2;
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
}
