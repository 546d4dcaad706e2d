/*
 * String comparison modes: PlainText 0 and RichText 1.
 */
namespace CYMENEX.SyvoRia.Model {
	#region StringComparisonMode
	public enum StringComparisonMode {
		PlainText = 0,
		RichText = 1
	}
	#endregion
}
