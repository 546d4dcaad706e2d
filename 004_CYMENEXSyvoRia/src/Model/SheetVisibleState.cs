/*
 * Sheet visibility states numbered 0 to 2, from Visible to VeryHidden.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SheetVisibleState
	public enum SheetVisibleState {
		Visible = 0,
		Hidden = 1,
		VeryHidden = 2
	}
	#endregion
}
