/*
 * VML checked states numbered 0 to 2, MixedSelection last.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VmlCheckedState
	public enum VmlCheckedState {
		Unchecked = 0,
		Checked = 1,
		MixedSelection = 2
	}
	#endregion
}
