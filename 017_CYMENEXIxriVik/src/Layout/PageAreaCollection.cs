/*
 * A collection of page areas that writes hit-test outcomes into the calculator's result. It can
 * also find the first area that is not empty.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Core.Internal;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Layout {
	#region PageAreaCollection
	public class PageAreaCollection : BoxCollectionBase<PageArea> {
		protected internal override void RegisterSuccessfullItemHitTest(BoxHitTestCalculator calculator, PageArea item) {
			calculator.Result.PageArea = item;
			calculator.Result.IncreaseDetailsLevel(DocumentLayoutDetailsLevel.PageArea);
		}
		protected internal override void RegisterFailedItemHitTest(BoxHitTestCalculator calculator) {
			// A failed hit test clears the area but leaves the detail level unchanged.
			calculator.Result.PageArea = null;
		}
		internal int GetFirstNonEmptyAreaIndex() {
			int result = FindIndex(delegate(PageArea area) { return !area.IsEmpty; });
			// Returns 0 when no area is non-empty, including for an empty collection, so that case
			// looks the same as a non-empty first area.
			return result >= 0 ? result : 0;
		}
	}
	#endregion
}
