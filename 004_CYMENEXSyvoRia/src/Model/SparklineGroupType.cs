/*
 * Sparkline group kinds: Line, Column and Stacked, numbered 0 to 2.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SparklineGroupType
	public enum SparklineGroupType {
		Line,
		Column,
		Stacked
	}
	#endregion
}
