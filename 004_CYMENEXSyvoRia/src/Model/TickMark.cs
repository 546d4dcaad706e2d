/*
 * Tick mark kinds numbered 0 to 3: Cross, Inside, None, Outside.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TickMark
	public enum TickMark {
		Cross,
		Inside,
		None,
		Outside
	}
	#endregion
}
