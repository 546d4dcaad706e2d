/*
 * Defines the BITOR worksheet function under code 16428, with two value parameters. Its per-bit
 * rule, GetResultBitOperation, is true when either operand bit is true.
 */
namespace CYMENEX.SyvoRia.Model
{
	#region FunctionBitOr
	public class FunctionBitOr : WorksheetLogicBitOperationFunctionBase {
		public override string Name { get { return "BITOR"; } }
		public override int Code { get { return 16428; } }
		/// <summary>
		/// Built once by the static initializer and shared by every instance.
		/// </summary>
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		protected override bool GetResultBitOperation(bool firstOperand, bool secondOperand) {
			return firstOperand || secondOperand;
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
