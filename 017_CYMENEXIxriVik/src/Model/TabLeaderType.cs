/*
 * Leader fill drawn before a tab stop; None is the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region TabLeaderType
	public enum TabLeaderType {
		None, 
		Dots, 
		MiddleDots,
		Hyphens,
		Underline,
		ThickLine,
		EqualSign
	}
	#endregion
}
