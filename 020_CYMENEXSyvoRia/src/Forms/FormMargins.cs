/*
 * Declares two enums: three view states of a collapsible form and three hyperlink target kinds.
 */
namespace CYMENEX.SyvoRia.Forms {
	#region FormViewState
	public enum FormViewState {
		Expand,
		CollapsedAfterContinueSelection,
		CollapsedAfterCollapsedButtonClick
	}
	#endregion
	#region HyperlinkType
	public enum HyperlinkType {
		ExistingFileOrWebPage,
		PlaceInThisDocument,
		EmailAddress,
	}
	#endregion
}
