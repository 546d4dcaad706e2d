/*
 * Slicer cache cross-filter modes, numbered 0 to 2 with None first.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SlicerCacheCrossFilter
	public enum SlicerCacheCrossFilter {
		None,
		ShowItemsWithDataAtTop,
		ShowItemsWithNoData
	}
	#endregion
}
