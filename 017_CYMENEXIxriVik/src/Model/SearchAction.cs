/*
 * Find, Replace and ReplaceAll hold the distinct bits 1, 2 and 4; no member is 0.
 */
namespace CYMENEX.IxriVik.Model {
	#region SearchAction
	public enum SearchAction {
		Find = 1,
		Replace = 2,
		ReplaceAll = 4,
	}
	#endregion
}
