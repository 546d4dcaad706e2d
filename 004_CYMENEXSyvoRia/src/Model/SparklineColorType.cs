/*
 * Sparkline color roles, eight values numbered 0 to 7.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SparklineColorType
	public enum SparklineColorType {
		Series,
		Negative,
		Axis,
		Markers,
		First,
		Last,
		Highest,
		Lowest
	}
	#endregion
}
