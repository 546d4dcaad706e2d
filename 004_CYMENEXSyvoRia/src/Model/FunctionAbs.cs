/*
 * Defines the ABS worksheet function with one value parameter and a value result, and applies
 * Math.Abs to the numeric argument the base class passes in. The parameter collection is built
 * once in a static field and shared by every instance.
 */
using System;
namespace CYMENEX.SyvoRia.Model {
	#region FunctionAbs
	public class FunctionAbs : WorksheetNumericFunctionSingleArgumentBase {
		#region Fields
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		#endregion
		#region Properties
		public override string Name { get { return "ABS"; } }
		public override int Code { get { return 24; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		#endregion
		protected override double GetNumericResult(double argument) {
			return Math.Abs(argument);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
	#endregion
}
