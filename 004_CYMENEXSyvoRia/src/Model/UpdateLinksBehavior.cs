/*
 * Link update behaviors: UserSet, Never and Always, numbered 0 to 2.
 */
namespace CYMENEX.SyvoRia.Model {
	#region UpdateLinksBehavior
	public enum UpdateLinksBehavior {
		UserSet,
		Never,
		Always
	}
	#endregion
}
