/*
 * Strikeout style: none, a single line or a double line; None is the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region StrikeoutType
	public enum StrikeoutType {
		None, 
		Single,
		Double
	}
	#endregion
}
