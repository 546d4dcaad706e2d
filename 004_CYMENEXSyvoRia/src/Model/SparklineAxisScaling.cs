/*
 * Sparkline axis scaling: Individual, Group or Custom, numbered 0 to 2.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SparklineAxisScaling
	public enum SparklineAxisScaling {
		Individual,
		Group,
		Custom
	}
	#endregion
}
