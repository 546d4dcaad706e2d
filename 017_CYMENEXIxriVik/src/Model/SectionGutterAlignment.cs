/*
 * Which side of the page the section gutter is on: Left or Right.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionGutterAlignment
	public enum SectionGutterAlignment {
		Left,
		Right
	}
	#endregion
}
