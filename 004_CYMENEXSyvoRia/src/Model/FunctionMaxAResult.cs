/*
 * Builds on FunctionMaxMinAResult, passing 1 where the min counterpart passes -1.
 */
namespace CYMENEX.SyvoRia.Model {
	#region FunctionMaxAResult (for internal use only).
	public class FunctionMaxAResult : FunctionMaxMinAResult {
		public FunctionMaxAResult(WorkbookDataContext context)
			: base(context, 1) {
		}
	}
	#endregion
}
