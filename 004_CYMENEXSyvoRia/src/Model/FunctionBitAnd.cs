/*
 * Defines the BITAND worksheet function under code 16426, with two value parameters. Its per-bit
 * rule, GetResultBitOperation, is true only when both operand bits are true.
 */
namespace CYMENEX.SyvoRia.Model
{
	#region FunctionBitAnd
	public class FunctionBitAnd : WorksheetLogicBitOperationFunctionBase {
		public override string Name { get { return "BITAND"; } }
		public override int Code { get { return 16426; } }
		/// <summary>
		/// Built once by the static initializer and shared by every instance.
		/// </summary>
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		protected override bool GetResultBitOperation(bool firstOperand, bool secondOperand) {
			return firstOperand && secondOperand;
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection parameters = new FunctionParameterCollection();
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			return parameters;
		}
	}
	#endregion
}
