/*
 * Run visibility with explicit numbers; Hidden is 0, so it is the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region RunVisibility
	public enum RunVisibility {
		Hidden = 0,
		Visible = 1,
		ForceVisible = 2
	}
	#endregion
}
