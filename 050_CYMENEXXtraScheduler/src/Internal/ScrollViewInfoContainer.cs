/*
 * Groups view infos that share a per-pixel scroll so their visual bounds can be shifted by the
 * current scroll offset; items outside the group keep their own bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Internal;

namespace CYMENEX.XtraScheduler.Internal {
	class ScrollViewInfoContainer {
		public ScrollViewInfoContainer() {
			Items = new List<BorderObjectViewInfo>();
		}
		public IList<BorderObjectViewInfo> Items { get; }
		public IPerPixelScrollInfo ScrollInfo { get; set; }
		public void AddRange(IEnumerable<BorderObjectViewInfo> items) {
			foreach(BorderObjectViewInfo item in items)
				Items.Add(item);
		}
		public Rectangle GetVisualBounds(BorderObjectViewInfo itemInfo) {
			if(!Items.Contains(itemInfo))
				return itemInfo.Bounds;
			Rectangle result = itemInfo.Bounds;
			// Example: an offset point Y of 30 gives an offset of -30, so a top of 100 becomes
			// 130. Without scroll info the bounds are unchanged.
			int offset = ScrollInfo == null ? 0 : -ScrollInfo.GetOffsetPoint().Y;
			return Rectangle.FromLTRB(result.Left, result.Top - offset, result.Right, result.Bottom - offset);
		}
		public bool Contains(BorderObjectViewInfo itemInfo) {
			return Items.Contains(itemInfo);
		}
	}
}
