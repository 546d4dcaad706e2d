/*
 * Split states: Split, Frozen and FrozenSplit, numbered 0 to 2.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ViewSplitState
	public enum ViewSplitState {
		Split,
		Frozen,
		FrozenSplit
	}
	#endregion
}
