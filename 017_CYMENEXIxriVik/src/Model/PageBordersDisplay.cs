/*
 * Which pages show page borders: all of them, only the first, or all but the first.
 */
namespace CYMENEX.IxriVik.Model {
	#region PageBordersDisplay
	public enum PageBordersDisplay {
		AllPages,
		FirstPage,
		NotFirstPage,
	}
	#endregion
}
