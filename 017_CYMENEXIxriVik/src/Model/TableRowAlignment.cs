/*
 * Row alignment choices: Both is explicitly 0, and the others follow up to Right at 5.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableRowAlignment
	public enum TableRowAlignment {
		Both = 0,
		Center,
		Distribute,
		Left,
		NumTab,
		Right
	}
	#endregion
}
