/*
 * The pages a page layout applies to: all, left, right or mirrored.
 */
namespace CYMENEX.IxriVik.Export.OpenDocument {
	#region OpenDocumentPageUsageType
	public enum OpenDocumentPageUsageType {
		All,
		Left,
		Right,
		Mirrored
	}
	#endregion
}
