/*
 * Implements SUMIFS by reusing the FunctionAverageIfs evaluation. CreateInitialFunctionResult
 * supplies a FunctionSumIfResult accumulator in place of the inherited one.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionSumIfs : FunctionAverageIfs {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();

		public override string Name { get { return "SUMIFS"; } }
		public override int Code { get { return 482; } }

		public override FunctionParameterCollection Parameters { get { return functionParameters; } }

		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

		protected override FunctionResult CreateInitialFunctionResult(WorkbookDataContext context) {
			return new FunctionSumIfResult(context);
		}
		/// <summary>
		/// The layout has two references and a value, followed by 127 optional reference/value
		/// pairs. That gives 3 + 254 = 257 parameters, and the required reference/value pair plus
		/// the optional ones make 128 pairs in all.
		/// </summary>
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Reference));
			result.Add(new FunctionParameter(OperandDataType.Reference));
			result.Add(new FunctionParameter(OperandDataType.Value));
			for (int i = 0; i < 127; i++) {
				result.Add(new FunctionParameter(OperandDataType.Reference, FunctionParameterOption.NonRequiredUnlimited));
				result.Add(new FunctionParameter(OperandDataType.Value, FunctionParameterOption.NonRequiredUnlimited));
			}
			return result;
		}
	}
}
