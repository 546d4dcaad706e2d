/*
 * Pane positions numbered 0 to 3 in the order TopLeft, BottomLeft, BottomRight, TopRight.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ViewPaneType
	public enum ViewPaneType {
		TopLeft,
		BottomLeft,
		BottomRight,
		TopRight,
	}
	#endregion
}
