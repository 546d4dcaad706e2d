/*
 * Table layout mode: Fixed at 0 or Autofit at 1.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableLayoutType
	public enum TableLayoutType {
		Fixed,
		Autofit
	}
	#endregion
}
