/*
 * Lays out view-info items one at a time inside a shrinking area. LayoutItem measures an item,
 * clamps it to the area, places it against one edge and returns its bounds together with the area
 * left for the next call. The LayoutItemAt wrappers only fix the alignment, and
 * CenterItemsHorizontally repositions items that already have bounds.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using System;
	using System.Drawing;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraScheduler.Native;
	using CYMENEX.XtraScheduler.Printing.Native;
	#region ViewInfoItemLayout
	/// <summary>
	/// Result of one layout step: the item's bounds and the area to pass to the next LayoutItem
	/// call.
	/// </summary>
	public struct ViewInfoItemLayout {
		readonly Rectangle itemBounds;
		readonly Rectangle availableBounds;
		public ViewInfoItemLayout(Rectangle itemBounds, Rectangle availableBounds) {
			this.itemBounds = itemBounds;
			this.availableBounds = availableBounds;
			this.WasClipped = false;
		}
		internal ViewInfoItemLayout(Rectangle itemBounds, Rectangle availableBounds, bool wasTruncated) {
			this.itemBounds = itemBounds;
			this.availableBounds = availableBounds;
			this.WasClipped = wasTruncated;
		}
		public Rectangle ItemBounds { get { return itemBounds; } }
		public Rectangle AvailableBounds { get { return availableBounds; } }
		internal bool WasClipped { get; set; }
	}
	#endregion
	#region ViewInfoItemsLayoutHelper
	public static class ViewInfoItemsLayoutHelper {
		public static ViewInfoItemLayout LayoutItem(GraphicsCache cache, ViewInfoItem item, Rectangle availableBounds, int contentGap, ViewInfoItemAlignment alignment) {
			Point itemLocation;
			Size itemContentSize = item.CalcContentSize(cache, availableBounds);
			// Content is clamped to the area's width and height.
			int contentWidth = Math.Min(itemContentSize.Width, availableBounds.Width);
			int contentHeight = Math.Min(itemContentSize.Height, availableBounds.Height);
			// Truncation is reported only when the paint is not an XBrickPaint and the item can
			// clip. In that case, shrinking by the clamp or a zero width or height counts: content
			// 30x16 in a 100x10 area gets height 10 and is truncated.
			bool wasTruncated = (!(cache.Paint is XBrickPaint) && item.CanClip) &&
							   ((contentHeight != itemContentSize.Height) || (contentWidth != itemContentSize.Width) ||
							   (contentHeight == 0) || (contentWidth == 0));
			// The gap is added after clamping and the sum is clamped again: content width 30, gap
			// 4 and area width 100 give 34, the width passed to the cut.
			int requiredWidth = Math.Min(availableBounds.Width, contentWidth + contentGap);
			int requiredHeight = Math.Min(availableBounds.Height, contentHeight + contentGap);
			Rectangle cutContentRect = Rectangle.Empty;
			switch (alignment) {
				case ViewInfoItemAlignment.Top:
					itemLocation = availableBounds.Location;
					cutContentRect = RectUtils.CutFromTop(availableBounds, requiredHeight);
					break;
				case ViewInfoItemAlignment.Right:
					// Right places the item's right edge on the area's right edge.
					itemLocation = new Point(availableBounds.Right - contentWidth, availableBounds.Y);
					cutContentRect = RectUtils.CutFromRight(availableBounds, requiredWidth);
					break;
				case ViewInfoItemAlignment.Bottom:
					// Bottom puts the item's bottom edge on the area's bottom edge and keeps the
					// left edge.
					itemLocation = new Point(availableBounds.X, availableBounds.Bottom - contentHeight);
					cutContentRect = RectUtils.CutFromBottom(availableBounds, requiredHeight);
					break;
				case ViewInfoItemAlignment.Left:
				// Any unlisted alignment is laid out like Left.
				default:
					itemLocation = availableBounds.Location;
					cutContentRect = RectUtils.CutFromLeft(availableBounds, requiredWidth);
					break;
			}
			// A truncated item leaves the area unchanged, so the next item gets the same space
			// rather than a cut remainder.
			if (!wasTruncated)
				availableBounds = cutContentRect;
			return new ViewInfoItemLayout(new Rectangle(itemLocation.X, itemLocation.Y, contentWidth, contentHeight), availableBounds) { WasClipped = wasTruncated };
		}
		public static ViewInfoItemLayout LayoutItemAtLeft(GraphicsCache cache, ViewInfoItem item, Rectangle availableBounds, int contentHorizontalGap) {
			return LayoutItem(cache, item, availableBounds, contentHorizontalGap, ViewInfoItemAlignment.Left);
		}
		public static ViewInfoItemLayout LayoutItemAtRight(GraphicsCache cache, ViewInfoItem item, Rectangle availableBounds, int contentHorizontalGap) {
			return LayoutItem(cache, item, availableBounds, contentHorizontalGap, ViewInfoItemAlignment.Right);
		}
		public static ViewInfoItemLayout LayoutItemAtTop(GraphicsCache cache, ViewInfoItem item, Rectangle availableBounds, int contentVerticalGap) {
			return LayoutItem(cache, item, availableBounds, contentVerticalGap, ViewInfoItemAlignment.Top);
		}
		public static ViewInfoItemLayout LayoutItemAtBottom(GraphicsCache cache, ViewInfoItem item, Rectangle availableBounds, int contentVerticalGap) {
			return LayoutItem(cache, item, availableBounds, contentVerticalGap, ViewInfoItemAlignment.Bottom);
		}
		public static void CenterItemsHorizontally(Rectangle availableBounds, ViewInfoItemCollection items) {
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				ViewInfoItem item = items[i];
				Rectangle newBounds = item.Bounds;
				// The alignment rectangle shares the item's top and height, so only the horizontal
				// position changes.
				Rectangle alignmentBounds = new Rectangle(availableBounds.Left, newBounds.Top, availableBounds.Width, newBounds.Height);
				item.Bounds = RectUtils.AlignRectangle(newBounds, alignmentBounds, ContentAlignment.MiddleCenter);
			}
		}
	}
	#endregion
}
