/*
 * Builds on FunctionMaxMinAResult, passing -1 where the max counterpart passes 1.
 */
namespace CYMENEX.SyvoRia.Model {
	#region FunctionMinAResult (for internal use only).
	public class FunctionMinAResult : FunctionMaxMinAResult {
		public FunctionMinAResult(WorkbookDataContext context)
			: base(context, -1) {
		}
	}
	#endregion
}
