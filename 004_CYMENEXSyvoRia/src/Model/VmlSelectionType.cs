/*
 * VML selection modes: Single 0, Multi 1 and Extend 2.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VmlSelectionType
	public enum VmlSelectionType {
		Single = 0,
		Multi = 1,
		Extend = 2
	}
	#endregion
}
