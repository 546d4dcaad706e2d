/*
 * Tab stop alignment kinds; Left is 0 and the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region TabAlignmentType
	public enum TabAlignmentType {
		Left,
		Center,
		Right,
		Decimal,
		Numbering
	}
	#endregion
}
