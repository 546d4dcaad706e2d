/*
 * Whether paragraph numbering is copied always or only when the whole paragraph is selected.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphNumerationCopyOptions
	public enum ParagraphNumerationCopyOptions {
		CopyAlways,
		CopyIfWholeSelected
	}
	#endregion
}
