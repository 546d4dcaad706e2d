/*
 * Slicer cache sort orders: Ascending 0 and Descending 1.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SlicerCacheSortOrder
	public enum SlicerCacheSortOrder {
		Ascending,
		Descending
	}
	#endregion
}
