/*
 * Sides a range can shrink toward: left, right, up or down.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ShrinkRange
	public enum ShrinkRange {
		Left,
		Right,
		Up,
		Down
	}
	#endregion
}
