/*
 * Implements the worksheet ATAN function for one numeric argument. GetNumericResult returns the
 * arctangent in radians.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class FunctionAtan : WorksheetFunctionSingleDoubleArgumentBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();

		public override string Name { get { return "ATAN"; } }
		public override int Code { get { return 18; } }

		public override FunctionParameterCollection Parameters { get { return functionParameters; } }

		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

		protected override VariantValue GetNumericResult(double argument) {
			// No range check is needed because Math.Atan accepts any double. Finite inputs give a
			// result in (-pi/2, pi/2), so ATAN never produces ErrorNumber here.
			return Math.Atan(argument);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
}
