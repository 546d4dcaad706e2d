/*
 * Paints appointment status strips as filled areas with one-pixel borders in the status border
 * color. Draw paints the background layer as a rectangle, then the foreground layer as a
 * rectangle, or as a triangle when its interval has zero duration. Fills use ActualColor when it
 * is set and otherwise the view info's brush. The fill area is shrunk by Padding or
 * SelectedPadding, and border rectangles are calculated against that shrunk area.
 */
using System;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraScheduler.Drawing{
	#region AppointmentStatusPainter
	public class AppointmentStatusPainter : BorderObjectPainter {
		public AppointmentStatusPainter(bool isRightToLeft) : base(isRightToLeft) {
		}
		/// <summary>
		/// Each side's border is one pixel wide whatever view info is passed.
		/// </summary>
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		public override int GetRightBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		protected bool NewMaskEngine { get; set; }
		protected internal bool IsInDirectXBitmapDrawing { get; set; }
		protected internal virtual SkinPaddingEdges Padding { get { return SkinPaddingEdges.Empty; } } 
		protected internal virtual SkinPaddingEdges SelectedPadding { get { return SkinPaddingEdges.Empty; } } 
		protected internal virtual void Draw(GraphicsCache cache, AppointmentViewInfoStatusItem item) { 
			lock(item.BackgroundViewInfo.Brush)
				DrawRectangleStatus(cache, item.BackgroundViewInfo);
			// A null foreground brush skips the lock, because lock throws on a null reference.
			if (item.ForegroundViewInfo.Brush == null) {
				DrawRectangleStatus(cache, item.ForegroundViewInfo);
				return;
			}
			lock(item.ForegroundViewInfo.Brush) {
				// A zero-length interval has no extent to fill, so it is marked with a corner
				// triangle instead.
				if (item.ForegroundViewInfo.Interval.Duration == TimeSpan.Zero)
					DrawTriangleStatus(cache, item.ForegroundViewInfo, item.Alignment);
				else
					DrawRectangleStatus(cache, item.ForegroundViewInfo);
			}
		}
		#region Draw BorderObject
		/// <summary>
		/// The cast throws InvalidCastException for view infos that are not
		/// AppointmentStatusViewInfo.
		/// </summary>
		protected override void DrawLeftBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) { 
			cache.FillRectangle(((AppointmentStatusViewInfo)viewInfo).BorderColor, viewInfo.LeftBorderBounds);
		}
		protected override void DrawTopBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) { 
			cache.FillRectangle(((AppointmentStatusViewInfo)viewInfo).BorderColor, viewInfo.TopBorderBounds);
		}
		protected override void DrawRightBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) { 
			cache.FillRectangle(((AppointmentStatusViewInfo)viewInfo).BorderColor, viewInfo.RightBorderBounds);
		}
		protected override void DrawBottomBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) { 
			cache.FillRectangle(((AppointmentStatusViewInfo)viewInfo).BorderColor, viewInfo.BottomBorderBounds);
		}
		#endregion
		/// <summary>
		/// Fills the full Bounds with the brush, ignoring padding and ActualColor, unlike
		/// DrawRectangleStatus.
		/// </summary>
		protected internal virtual void DrawRectangle(GraphicsCache cache, AppointmentStatusViewInfo statusViewInfo) {
			Brush brush = statusViewInfo.GetBrush();
			cache.FillRectangle(brush, statusViewInfo.Bounds);
			CalcBorderBounds(statusViewInfo);
			DrawBorders(cache, statusViewInfo);
		}
		protected internal virtual void DrawRectangleStatus(GraphicsCache cache, AppointmentStatusViewInfo statusViewInfo) {
			FillStatus(cache, statusViewInfo);
			CalcBorderBounds(statusViewInfo);
			DrawBorders(cache, statusViewInfo);
		}
		protected virtual void FillStatus(GraphicsCache cache, AppointmentStatusViewInfo statusViewInfo) {
			Rectangle rect = GetStatusBounds(statusViewInfo);
			// Degenerate or oversized areas (either side below 1 or above 100000) get no fill, but
			// the caller still draws borders.
			if (rect.Height < 1 || rect.Height > 100000 || rect.Width < 1 || rect.Width > 100000) return;  
			// Color.Empty means no explicit color, so the brush is used instead.
			if (statusViewInfo.ActualColor == Color.Empty) {
				Brush brush = statusViewInfo.GetBrush();
				cache.FillRectangle(brush, rect);  
			}
			else {
				cache.FillRectangle(statusViewInfo.ActualColor, rect);
			}
		}
		protected internal virtual void DrawTriangleStatus(GraphicsCache cache, AppointmentStatusViewInfo statusViewInfo, ViewInfoItemAlignment alignment) {
			Rectangle rect = GetStatusBounds(statusViewInfo);
			// The corners are top-left, top-right, bottom-left and bottom-right, with Right - 1
			// and Bottom - 1 keeping them on the last pixel row and column inside the area.
			Point p1 = new Point(rect.Left, rect.Top);
			Point p2 = new Point(rect.Right - 1, rect.Top);
			Point p3 = new Point(rect.Left, rect.Bottom - 1);
			Point p4 = new Point(rect.Right - 1, rect.Bottom - 1);
			Point[] triangle;
			// TopLeft and BottomRight share the bottom-left to top-right diagonal, and TopLeft
			// adds the top-left corner to cover the upper-left half; the other alignments use the
			// top-left to bottom-right diagonal.
			if (alignment == ViewInfoItemAlignment.TopLeft || alignment == ViewInfoItemAlignment.BottomRight) {
				triangle = new Point[] { p3, p2, alignment == ViewInfoItemAlignment.TopLeft ? p1 : p4 };
			}
			else {
				Point p = alignment == ViewInfoItemAlignment.TopRight ? p2 : p3;
				triangle = new Point[] { p1, p4, p };
			}
			DrawTriangleStatus(cache, statusViewInfo, triangle);
		}
		protected internal virtual void DrawTriangleStatus(GraphicsCache cache, AppointmentStatusViewInfo statusViewInfo, Point[] triangle) {
			if (statusViewInfo.ActualColor == Color.Empty) {
				Brush brush = statusViewInfo.GetBrush();
				lock (brush)
					cache.Paint.FillPolygon(cache.Graphics, brush, triangle); 
			}
			else 
				cache.Paint.FillPolygon(cache, statusViewInfo.ActualColor, triangle);
			CalcBorderBounds(statusViewInfo);
			DrawBorders(cache, statusViewInfo);
			// The first two points are always the diagonal, so this draws the triangle's
			// hypotenuse in the border color over the fill.
			cache.DrawLine(cache.GetPen(statusViewInfo.BorderColor), triangle[0], triangle[1]);
		}
		protected internal virtual void CacheStatusImage(AppointmentViewInfoStatusItem statusItem) { 
		}
		protected virtual Rectangle GetStatusBounds(AppointmentStatusViewInfo statusViewInfo) {
			// Example: vertical Bounds LTRB(0,0,10,100) with padding 2 on all sides gives
			// LTRB(2,2,10,98); the right edge is kept for vertical statuses and the bottom edge
			// for horizontal ones.
			SkinPaddingEdges padding = statusViewInfo.Selected ? SelectedPadding : Padding;
			if (padding.IsEmpty)
				return statusViewInfo.Bounds;
			if (statusViewInfo.IsVerticalStatus) return Rectangle.FromLTRB(statusViewInfo.Bounds.Left + padding.Left, 
					statusViewInfo.Bounds.Top + padding.Top, statusViewInfo.Bounds.Right, statusViewInfo.Bounds.Bottom - padding.Bottom);
			else return Rectangle.FromLTRB(statusViewInfo.Bounds.Left + padding.Left, statusViewInfo.Bounds.Top + padding.Top,
						statusViewInfo.Bounds.Right - padding.Right, statusViewInfo.Bounds.Bottom);
		}
		private void CalcBorderBounds(AppointmentStatusViewInfo statusViewInfo) {
			Rectangle bounds = statusViewInfo.Bounds;
			// Bounds is swapped to the padded area so the border rectangles surround the fill,
			// then restored so later GetStatusBounds calls do not apply the padding twice.
			statusViewInfo.Bounds = GetStatusBounds(statusViewInfo);
			statusViewInfo.CalcBorderBounds(this);
			statusViewInfo.Bounds = bounds;
		}
	}
	#endregion
}
