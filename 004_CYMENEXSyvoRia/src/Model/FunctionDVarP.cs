/*
 * Defines the DVARP worksheet function for the database-function base. It supplies the function's
 * name, numeric code, fixed three-parameter signature and value return type, and starts evaluation
 * from a FunctionVarPResult built from the workbook context.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionDVarP : WorksheetDatabaseFunctionBase {
		/// <summary>
		/// Built once by PrepareParameters and shared by every instance through the Parameters
		/// property.
		/// </summary>
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override string Name { get { return "DVARP"; } }
		public override int Code { get { return 196; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Reference));
			result.Add(new FunctionParameter(OperandDataType.Value));
			// The third parameter takes either a reference or a plain value.
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value));
			return result;
		}
		protected override FunctionResult CreateInitialFunctionResult(WorkbookDataContext context) {
			return new FunctionVarPResult(context);
		}
	}
}
