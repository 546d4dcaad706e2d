/*
 * Defines BITLSHIFT under code 16427 on the shift-operation base class. It takes two value
 * parameters and sets IsLeftShift to true, leaving the shift itself to the base.
 */
namespace CYMENEX.SyvoRia.Model
{
	#region FunctionBitLShift
	public class FunctionBitLShift : WorksheetLogicShiftOperationFunctionBase {
		public override string Name { get { return "BITLSHIFT"; } }
		public override int Code { get { return 16427; } }
		protected override bool IsLeftShift { get { return true; } }
		/// <summary>
		/// Built once by the static initializer and returned for every instance.
		/// </summary>
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection parameters = new FunctionParameterCollection();
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			return parameters;
		}
	}
	#endregion
}
