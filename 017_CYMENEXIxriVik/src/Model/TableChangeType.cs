/*
 * Table-level change kinds; BatchUpdate is 1 and TableStyle is 2.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableChangeType
	public enum TableChangeType {
		None,
		BatchUpdate,
		TableStyle,
	}
	#endregion
}
