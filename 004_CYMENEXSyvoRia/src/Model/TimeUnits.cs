/*
 * Time units numbered 0 to 3: Days, Months, Years, Auto.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TimeUnits
	public enum TimeUnits {
		Days,
		Months,
		Years,
		Auto
	}
	#endregion
}
