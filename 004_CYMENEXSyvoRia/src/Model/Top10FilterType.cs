/*
 * Top-ten filter modes: Count, Percent and Sum.
 */
namespace CYMENEX.SyvoRia.Model {
	#region Top10FilterType
	public enum Top10FilterType {
		Count,
		Percent,
		Sum
	}
	#endregion
}
