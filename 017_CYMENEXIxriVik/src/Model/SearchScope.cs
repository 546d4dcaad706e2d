/*
 * Where a search looks relative to the selection; None is the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region Search Scope
	public enum SearchScope {
		None,
		SelectedText,
		AboveSelectedText,
		BelowSelectedText
	}
	#endregion
}
