/*
 * Timeline levels from Year 0 down to Day 3.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TimelineLevel
	public enum TimelineLevel {
		Year,
		Quarter,
		Month,
		Day
	}
	#endregion
}
