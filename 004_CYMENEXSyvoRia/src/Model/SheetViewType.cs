/*
 * Sheet view modes: Normal, PageBreakPreview and PageLayout, numbered 0 to 2.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SheetViewType
	public enum SheetViewType {
		Normal,
		PageBreakPreview,
		PageLayout
	}
	#endregion
}
