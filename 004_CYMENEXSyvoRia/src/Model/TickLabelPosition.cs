/*
 * Tick label positions numbered 0 to 3, None first.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TickLabelPosition
	public enum TickLabelPosition {
		None,
		High,
		Low,
		NextTo
	}
	#endregion
}
