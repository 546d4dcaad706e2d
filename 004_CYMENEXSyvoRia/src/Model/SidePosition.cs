/*
 * Sides numbered 0 to 3 in the order Left, Top, Right, Bottom.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SidePosition
	public enum SidePosition {
		Left,
		Top,
		Right,
		Bottom
	}
	#endregion
}
