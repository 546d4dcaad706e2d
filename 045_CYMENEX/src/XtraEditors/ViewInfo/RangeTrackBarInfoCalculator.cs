/*
 * Extends the track bar layout calculator for a range track bar with separate minimum and maximum
 * thumbs. It widens the track line inflation to leave room for both thumbs and offsets the points
 * area by the minimum thumb's width. It also enlarges thumb rectangles for touch and hit testing
 * so each thumb grows away from the other.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.Data;
using CYMENEX.Data.Native;
using CYMENEX.Data.Filtering;
using CYMENEX.Printing.Native;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Data.Extensions;
using CYMENEX.Utils.Layout;

using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class RangeTrackBarInfoCalculator : TrackBarInfoCalculator {
		public RangeTrackBarInfoCalculator(RangeTrackBarViewInfo viewInfo, RangeTrackBarObjectPainter painter) : base(viewInfo, painter) {
		}
		public new RangeTrackBarViewInfo ViewInfo { get { return base.ViewInfo as RangeTrackBarViewInfo; } }
		public new RangeTrackBarObjectPainter TrackPainter { get { return base.TrackPainter as RangeTrackBarObjectPainter; } }
		protected override int[] CreateMinHeights() {
			return new int[] { 0, 2, 1, 1 };
		}
		protected override int GetTrackLineRectInflateWidth() {
			// The two thumb widths are summed, less one, so the track leaves room for both thumbs.
			return ViewInfo.TrackBarHelper.GetRectWidth(ViewInfo.MinThumbContentBounds) + ViewInfo.TrackBarHelper.GetRectWidth(ViewInfo.MaxThumbContentBounds) - 1;
		}
		protected override int PointsRectOffsetX { get { return ViewInfo.TrackBarHelper.GetRectWidth(ViewInfo.MinThumbContentBounds) - 1; } }
		public virtual Rectangle GetMinThumbBounds() {
			return ViewInfo.GetMinThumbBounds();
		}
		public virtual Rectangle GetMaxThumbBounds() {
			return ViewInfo.GetMaxThumbBounds();
		}
		public virtual Rectangle GetMaxThumbClientBounds(Rectangle rect) {
			return GetClientBounds(rect, true);
		}
		/// <summary>
		/// A virtual hook; this class adds no horizontal thumb offset.
		/// </summary>
		protected internal virtual int GetThumbHorizontalOffset(bool isLeftThumb) {
			return 0;
		}
		/// <summary>
		/// Horizontal: height grows by the full touch size, centered, and width by three quarters;
		/// for example a 20-pixel touch width adds 15. Without right to left the maximum thumb
		/// grows rightward and the minimum thumb leftward; right to left swaps them.
		/// </summary>
		protected Rectangle GetClientBounds(Rectangle rect, bool isMaxThumb) {
			Size size = CalcTouchAddedSize(rect.Size);
			if(ViewInfo.Orientation == Orientation.Horizontal) {
				if(ViewInfo.IsRightToLeft ^ !isMaxThumb)
					rect.X -= size.Width * 3 / 4;
				rect.Y -= size.Height / 2;
				rect.Height += size.Height;
				rect.Width += size.Width * 3 / 4;
			}
			else {
				// Vertical: width grows evenly on both sides, and height by three quarters.
				// Without right to left the maximum thumb grows upward and the minimum thumb
				// downward.
				rect.X -= size.Width / 2;
				if(!ViewInfo.IsRightToLeft ^ !isMaxThumb)
					rect.Y -= size.Height * 3 / 4;
				rect.Height += size.Height * 3 / 4;
				rect.Width += size.Width;
			}
			return rect;
		}
		/// <summary>
		/// Same growth pattern as GetClientBounds, but only by the shortfall to the scaled minimum
		/// thumb size, and never shrinking; e.g. a 10-wide thumb and 22-wide minimum give wDelta
		/// 12, so width grows by 9.
		/// </summary>
		protected internal Rectangle GetThumbHitTestBounds(bool isMaxThumb) {
			Rectangle rect = isMaxThumb ? ViewInfo.MaxThumbContentBounds : ViewInfo.MinThumbContentBounds;
			Size touchSize = ViewInfo.ScaleSize(MinThumbSize);
			int wDelta = Math.Max(0, touchSize.Width - rect.Width);
			int hDelta = Math.Max(0, touchSize.Height - rect.Height);
			if(ViewInfo.Orientation == Orientation.Horizontal) {
				if(ViewInfo.IsRightToLeft ^ !isMaxThumb)
					rect.X -= wDelta * 3 / 4;
				rect.Y -= hDelta / 2;
				rect.Height += hDelta;
				rect.Width += wDelta * 3 / 4;
			}
			else {
				rect.X -= wDelta / 2;
				if(!ViewInfo.IsRightToLeft ^ !isMaxThumb)
					rect.Y -= hDelta * 3 / 4;
				rect.Height += hDelta * 3 / 4;
				rect.Width += wDelta;
			}
			return rect;
		}
		public virtual Rectangle GetMinThumbClientBounds(Rectangle rect) {
			return GetClientBounds(rect, false);
		}
		protected override int CalcTouchTrackLineDeflate() {
			// The track line is deflated by twice the base amount.
			return base.CalcTouchTrackLineDeflate() * 2;
		}
	}
}
