/*
 * Tracks which layout item a hit test lands on and whether the hit point lies inside that item's
 * actual size bounds. The constructor and UpdateHover share the same two helpers: GetLayoutItem
 * prefers the changed-line mark box over the ordinary box, and CalcIsInsideLayoutItem checks the
 * logical point against that item. UpdateHover returns true only when the item or the inside flag
 * differs, so callers can skip work when nothing moved.
 */
using System;
using System.Linq;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	public class HoverInfo {
		LayoutItem layoutItem;
		bool isInsideLayoutItem;
		public HoverInfo(RichEditHitTestResultCore hitTestResult) {
			this.layoutItem = GetLayoutItem(hitTestResult);
			this.isInsideLayoutItem = CalcIsInsideLayoutItem(layoutItem, hitTestResult);
		}
		/// <summary>
		/// A null hit test result yields null through the null-conditional operators instead of
		/// throwing.
		/// </summary>
		LayoutItem GetLayoutItem(RichEditHitTestResultCore hitTestResult) {
			if (hitTestResult?.ChangedLineMarkBox != null)
				return hitTestResult.ChangedLineMarkBox;
			return hitTestResult?.Box;
		}
		bool CalcIsInsideLayoutItem(LayoutItem layoutItem, RichEditHitTestResultCore hitTestResult) {
			return hitTestResult != null && layoutItem != null && layoutItem.ActualSizeBounds.Contains(hitTestResult.LogicalPoint);
		}
		/// <summary>
		/// Each access builds a new instance from a null result, so LayoutItem is null and
		/// IsInsideLayoutItem is false.
		/// </summary>
		public static HoverInfo Empty { get { return new HoverInfo(null); } }
		public LayoutItem LayoutItem { get { return layoutItem; } private set { layoutItem = value; } }
		public bool IsInsideLayoutItem { get { return isInsideLayoutItem; } private set { isInsideLayoutItem = value; } }
		public bool UpdateHover(RichEditHitTestResultCore hitTestResult) {
			LayoutItem actualLayoutItem = GetLayoutItem(hitTestResult);
			bool actualIsInsideLayoutItem = CalcIsInsideLayoutItem(actualLayoutItem, hitTestResult);
			// The item is compared by reference, so a different but equivalent layout item still
			// counts as a change and returns true.
			if (ReferenceEquals(layoutItem, actualLayoutItem) && isInsideLayoutItem == actualIsInsideLayoutItem)
				return false;
			this.layoutItem = actualLayoutItem;
			this.isInsideLayoutItem = actualIsInsideLayoutItem;
			return true;
		}
		public override bool Equals(object obj) {
			HoverInfo hoverInfo = obj as HoverInfo;
			return hoverInfo != null && LayoutItem == hoverInfo.LayoutItem && IsInsideLayoutItem == hoverInfo.IsInsideLayoutItem;
		}
		public override int GetHashCode() {
			// A null item hashes to 0 whatever the flag is; this stays consistent with Equals,
			// which needs both values to match.
			return LayoutItem == null ? 0 : LayoutItem.GetHashCode() ^ IsInsideLayoutItem.GetHashCode();
		}
	}
}
