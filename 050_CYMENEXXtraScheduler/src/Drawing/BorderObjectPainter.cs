/*
 * Abstract base for painters that draw the four borders of a cell-like view info and its
 * "highlight today" adorner. DrawBorders relies on side rectangles already stored by
 * BorderObjectViewInfo.CalcBorderBounds, so that must run first. The width getters here all return
 * 0. Subclasses override them, and for each side the "has border" or "no border" variant is chosen
 * from the view info's Has* flags. Highlight-today drawing clips to the cell's clip bounds and
 * fills side rectangles computed by the scheduler view info.
 */
#region Using Directives

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;

using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region BorderObjectPainter (abstract class)
	public abstract class BorderObjectPainter : ViewPainterBase {
		protected abstract void DrawLeftBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo);
		protected abstract void DrawTopBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo);
		protected abstract void DrawRightBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo);
		protected abstract void DrawBottomBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo);
		protected BorderObjectPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		/// <summary>
		/// Sides are drawn in the order top, bottom, left, right. Height decides for top and
		/// bottom, width for left and right. A side whose stored size is zero is skipped, so a
		/// width getter returning 0 switches that side off.
		/// </summary>
		public virtual void DrawBorders(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			if (viewInfo.TopBorderBounds.Height > 0)
				DrawTopBorder(cache, viewInfo);
			if (viewInfo.BottomBorderBounds.Height > 0)
				DrawBottomBorder(cache, viewInfo);
			if (viewInfo.LeftBorderBounds.Width > 0)
				DrawLeftBorder(cache, viewInfo);
			if (viewInfo.RightBorderBounds.Width > 0)
				DrawRightBorder(cache, viewInfo);
		}
		/// <summary>
		/// With no override, every border width is 0, all stored side rectangles are empty, and
		/// DrawBorders draws nothing.
		/// </summary>
		public virtual int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		public virtual int GetNoLeftBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		public virtual int GetRightBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		public virtual int GetNoRightBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		public virtual int GetTopBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		public virtual int GetNoTopBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		public virtual int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		public virtual int GetNoBottomBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		/// <summary>
		/// Example: a left border of width 1, no right border with a no-border width of 0, a top of
		/// 1 and a bottom of 2 give Size(1, 3).
		/// </summary>
		protected internal virtual Size CalculateTotalBorderSize(BorderObjectViewInfo border) {
			int leftBorderSize = border.HasLeftBorder ? GetLeftBorderWidth(border) : GetNoLeftBorderWidth(border);
			int rightBorderSize = border.HasRightBorder ? GetRightBorderWidth(border) : GetNoRightBorderWidth(border);
			int topBorderSize = border.HasTopBorder ? GetTopBorderWidth(border) : GetNoTopBorderWidth(border);
			int bottomBorderSize = border.HasBottomBorder ? GetBottomBorderWidth(border) : GetNoBottomBorderWidth(border);
			return new Size(leftBorderSize + rightBorderSize, topBorderSize + bottomBorderSize);
		}
		/// <summary>
		/// Subclasses override these flags to skip single sides of the highlight-today frame. The
		/// bounds for a skipped side are still calculated but never filled.
		/// </summary>
		protected virtual bool SupportLeftHighlightTodayBorder { get { return true; } }
		protected virtual bool SupportTopHighlightTodayBorder { get { return true; } }
		protected virtual bool SupportRightHighlightTodayBorder { get { return true; } }
		protected virtual bool SupportBottomHighlightTodayBorder { get { return true; } }
		/// <summary>
		/// Returns at once when CalculateTodayAdornerCore has decided this cell is not today.
		/// </summary>
		protected internal virtual void DrawHighlightTodayAdornerBorderCore(GraphicsCache cache, SchedulerViewInfoBase viewInfo, BorderObjectViewInfo cell) {
			if (!cell.CanHighlightToday)
				return;
			// The clip is narrowed by one scaled pixel on the left and right and moved up one
			// scaled pixel. At 100% DPI, clip bounds (10,20,100,50) become (11,19,98,50).
			int scaleDelta = ScaleDPI.ScaleHorizontal(1);
			Rectangle clipBounds = Rectangle.Inflate(cell.HighlightTodayClipBounds, -scaleDelta, 0);
			clipBounds.Offset(0, -scaleDelta);
			// The clip is restored in finally, so the caller's clip survives even if a side fails
			// to draw.
			GraphicsClipState cs = cache.SaveAndSetClip(clipBounds, true);
			try {
				DrawHighlightTodayLeftBorder(cache, cell, viewInfo.CalcHighlightTodayLeftBorderBounds(cell, this));
				DrawHighlightTodayTopBorder(cache, cell, viewInfo.CalcHighlightTodayTopBorderBounds(cell, this));
				DrawHighlightTodayRightBorder(cache, cell, viewInfo.CalcHighlightTodayRightBorderBounds(cell, this));
				DrawHighlightTodayBottomBorder(cache, cell, viewInfo.CalcHighlightTodayBottomBorderBounds(cell, this));
			} finally {
				cache.RestoreClipRelease(cs);
			}
		}
		/// <summary>
		/// Fills the rectangle given by the caller unchanged, using the cell's border colour. The
		/// Support flag for this side is the only way to skip it.
		/// </summary>
		protected internal void DrawHighlightTodayLeftBorder(GraphicsCache cache, BorderObjectViewInfo cell, Rectangle borderBounds) {
			Brush brush = cache.GetSolidBrush(cell.TodayHighlightBorderColor);
			if (!SupportLeftHighlightTodayBorder) {
				return;
			}
			cache.FillRectangle(brush, borderBounds);
		}
		protected internal void DrawHighlightTodayTopBorder(GraphicsCache cache, BorderObjectViewInfo cell, Rectangle borderBounds) {
			Brush brush = cache.GetSolidBrush(cell.TodayHighlightBorderColor);
			if (!SupportTopHighlightTodayBorder) {
				return;
			}
			cache.FillRectangle(brush, borderBounds);
		}
		protected internal void DrawHighlightTodayRightBorder(GraphicsCache cache, BorderObjectViewInfo cell, Rectangle borderBounds) {
			Brush brush = cache.GetSolidBrush(cell.TodayHighlightBorderColor);
			if (!SupportRightHighlightTodayBorder) {
				return;
			}
			cache.FillRectangle(brush, borderBounds);
		}
		protected internal void DrawHighlightTodayBottomBorder(GraphicsCache cache, BorderObjectViewInfo cell, Rectangle borderBounds) {
			Brush brush = cache.GetSolidBrush(cell.TodayHighlightBorderColor);
			if (!SupportBottomHighlightTodayBorder) {
				return;
			}
			cache.FillRectangle(brush, borderBounds);
		}
		/// <summary>
		/// The background is drawn only when the cell can be highlighted and both Allow flags hold.
		/// excludeRect is removed from the clip, so that area keeps what was drawn before. The
		/// default empty rectangle excludes nothing.
		/// </summary>
		protected internal virtual void DrawCellAdornerBackgroundCore(GraphicsCache cache, BorderObjectViewInfo cell, Rectangle excludeRect = new Rectangle()) {
			if (!cell.CanHighlightToday || !cell.AllowDrawHighlightTodayBackground || !cell.AllowDrawBackgroundBelowHighlightToday)
				return;
			GraphicsClipState cs = cache.SaveAndSetClip(cell.Bounds, true);
			try {
				cache.ClipInfo.ExcludeClip(excludeRect);
				cache.FillRectangle(cell.TodayHighlightColor, cell.Bounds);
			} finally {
				cache.RestoreClipRelease(cs);
			}
		}
	}
	#endregion
}
