/*
 * Table auto-fit behavior: fixed column width, fit to contents, or fit to window.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableAutoFitBehaviorType
	public enum TableAutoFitBehaviorType {
		FixedColumnWidth,
		AutoFitToContents,
		AutoFitToWindow,
	}
	#endregion
}
