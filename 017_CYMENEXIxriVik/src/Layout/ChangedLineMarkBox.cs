/*
 * Declares a layout item type that adds nothing to LayoutItem.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout {
	#region ChangedLineMarkBox
	public class ChangedLineMarkBox : LayoutItem {
	}
	#endregion
}
