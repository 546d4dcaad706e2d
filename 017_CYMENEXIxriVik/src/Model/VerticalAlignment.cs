/*
 * Vertical alignment with explicit values, from Top at 0 through Bottom at 3.
 */
namespace CYMENEX.IxriVik.Model {
	#region VerticalAlignment
	public enum VerticalAlignment {
		Top = 0,
		Both = 1,
		Center = 2,
		Bottom = 3
	}
	#endregion
}
