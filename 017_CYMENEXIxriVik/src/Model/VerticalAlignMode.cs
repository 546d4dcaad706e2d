/*
 * Seven vertical alignment modes, listed alphabetically after None at 0.
 */
namespace CYMENEX.IxriVik.Model {
	#region VerticalAlignMode
	public enum VerticalAlignMode {
		None,
		Bottom,
		Center,
		Inline,
		Inside,
		Outside,
		Top
	}
	#endregion
}
