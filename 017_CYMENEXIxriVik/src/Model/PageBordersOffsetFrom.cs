/*
 * The edge that page border offsets are measured from: the page or the text.
 */
namespace CYMENEX.IxriVik.Model {
	#region PageBordersOffsetFrom
	public enum PageBordersOffsetFrom {
		Page,
		Text
	}
	#endregion
}
