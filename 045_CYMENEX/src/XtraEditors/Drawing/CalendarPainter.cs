/*
 * Paints the whole calendar control in order: background, border, header, footer, right area, then
 * the month blocks, each later step over the earlier ones. Skin caching is switched on only for
 * that sequence. While the view info is in a switch state, the month blocks are replaced by an
 * animated transition between snapshots of the old and new state, drawn as DirectX bitmaps or GDI+
 * images depending on the control. Subclasses change the style through the painter properties,
 * GetCalendarPainter and the transition methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.DirectXPaint;
using System.Drawing.Imaging;
using CYMENEX.Skins;
using CYMENEX.Skins.Zip;
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraEditors.Drawing {
	#region CalendarPainter
	public class CalendarPainter : BaseControlPainter {
		public override void Draw(ControlGraphicsInfoArgs info) {
			CalendarControlInfoArgs dinfo = (CalendarControlInfoArgs)info;
			CacheDrawParams(dinfo);
			DrawBackground(dinfo);
			DrawBorder(dinfo);
			DrawHeader(dinfo);
			DrawFooter(dinfo);
			DrawRightArea(dinfo);
			DrawCalendars(dinfo);
			ClearDrawParamsCache(dinfo);
		}
		void ClearDrawParamsCache(CalendarControlInfoArgs dinfo) {
			CommonSkins.AllowCache = false;
			EditorsSkins.AllowCache = false;
		}
		/// <summary>
		/// Reads the custom-draw subscriber flag once and stores it on the calendar so it stays
		/// fixed for the whole paint, then enables the static skin caches that ClearDrawParamsCache
		/// turns off after drawing.
		/// </summary>
		void CacheDrawParams(CalendarControlInfoArgs dinfo) {
			dinfo.ViewInfo.Calendar.HasRaiseCustomDrawDayNumberCellSubscribers = dinfo.ViewInfo.Calendar.GetHasRaiseCustomDrawDayNumberCellSubscribers();
			CommonSkins.AllowCache = true;
			EditorsSkins.AllowCache = true;
		}
		/// <summary>
		/// Each property get returns a new painter; subclasses override these properties to supply
		/// their own.
		/// </summary>
		public virtual CalendarRightAreaObjectPainter RightAreaPainter {
			get {
				return new VistaClockPainter();
			}
		}
		protected virtual void DrawRightArea(CalendarControlInfoArgs dinfo) {
			RightAreaPainter.Draw(dinfo);
		}
		public virtual CalendarHeaderObjectPainter HeaderPainter {
			get {
				return new CalendarHeaderObjectPainter();
			}
		}
		public virtual CalendarFooterObjectPainter FooterPainter {
			get {
				return new CalendarFooterObjectPainter();
			}
		}
		/// <summary>
		/// Skipped when the footer is hidden or its bounds lie outside what the clip info allows,
		/// so a repaint of another region leaves it alone.
		/// </summary>
		protected virtual void DrawFooter(CalendarControlInfoArgs info) {
			if(info.ViewInfo.ShowFooter) {
				if(!info.Cache.ClipInfo.CanDraw(info.ViewInfo.FooterBounds))
					return;
				FooterPainter.Draw(info);
			}
		}
		/// <summary>
		/// Same rule as the footer, applied to the header bounds.
		/// </summary>
		protected virtual void DrawHeader(CalendarControlInfoArgs info) {
			if(info.ViewInfo.ShowHeader) {
				if(!info.Cache.ClipInfo.CanDraw(info.ViewInfo.HeaderBounds))
					return;
				HeaderPainter.Draw(new CalendarHeaderInfoArgs() { Header = info.ViewInfo.Header, Cache = info.Cache });
			}
		}
		protected override void DrawBorder(ControlGraphicsInfoArgs info) {
			CalendarControlInfoArgs dinfo = (CalendarControlInfoArgs)info;
			dinfo.ViewInfo.BorderPainter.DrawObject(new BorderObjectInfoArgs(dinfo.Cache, dinfo.ViewInfo.Bounds, dinfo.ViewInfo.PaintAppearance, ObjectState.Normal));
		}
		protected virtual CalendarObjectPainterBase GetCalendarPainter() {
			return new CalendarObjectPainter();
		}
		/// <summary>
		/// Clips all transition drawing to CalendarsClientBounds so the moving snapshots stay out
		/// of the header and footer; the finally restores the old clip even after the early return.
		/// Left and right switches slide; any other switch type cross-fades.
		/// </summary>
		public virtual void DrawCalendarsSwitchState(CalendarControlInfoArgs e) {
			GraphicsClipState cs = e.Cache.ClipInfo.SaveAndSetClip(e.ViewInfo.CalendarsClientBounds);
			try {
				if(e.ViewInfo.SwitchType == SwitchStateType.SwitchToLeft || e.ViewInfo.SwitchType == SwitchStateType.SwitchToRight) {
					DrawHorizontalSwitchState(e);
					return;
				}
				DrawSwitchInOut(e);
			} finally {
				e.Cache.ClipInfo.RestoreClipRelease(cs);
			}
		}
		/// <summary>
		/// Keeps RGB unchanged and multiplies alpha by opacity, e.g. 0.4 leaves a fully opaque
		/// pixel 40% opaque. A passed-in matrix has only Matrix33 overwritten and is returned
		/// itself, which DrawTwoImages relies on to reuse one matrix.
		/// </summary>
		protected ColorMatrix GetOpacityMatrix(ColorMatrix m, float opacity) {
			if(m != null) {
				m.Matrix33 = opacity;
				return m;
			}
			float[][] colorMatrix ={
					new float[]{1.0f, 0.0f, 0.0f, 0.0f, 0.0f},
					new float[]{0.0f, 1.0f, 0.0f, 0.0f, 0.0f},
					new float[]{0.0f, 0.0f, 1.0f, 0.0f, 0.0f},
					new float[]{0.0f, 0.0f, 0.0f, opacity, 0.0f},
					new float[]{0.0f, 0.0f, 0.0f, 0.0f, 1.0f}};
			return new ColorMatrix(colorMatrix);
		}
		[CLSCompliant(false)]
		protected virtual void DrawTwoBitmaps(CalendarControlInfoArgs e, RenderBitmap image1, RenderBitmap image2, Rectangle srcRect1, RectangleF destRect1,
			Rectangle srcRect2, RectangleF destRect2, float opacity1, float opacity2) {
			// A zero opacity skips that draw; image2 is painted after image1 and so lies over it.
			DirectXProvider provider = e.ViewInfo.Calendar.GetDirectXProvider();
			if(opacity1 != 0f) {
				provider.DirectXPaint.DrawWicBitmap(image1, destRect1, srcRect1, opacity1);
			}
			if(opacity2 != 0f) {
				provider.DirectXPaint.DrawWicBitmap(image2, destRect2, srcRect2, opacity2);
			}
		}
		/// <summary>
		/// Rounds each component by adding 0.5 and truncating toward zero, e.g. (10.6, 3.4, 99.5,
		/// 20.2) becomes (11, 3, 100, 20); a negative value such as -0.7 becomes 0.
		/// </summary>
		protected Rectangle ToRect(RectangleF r) {
			return new Rectangle((int)(r.X + 0.5f), (int)(r.Y + 0.5f), (int)(r.Width + 0.5f), (int)(r.Height + 0.5f));
		}
		/// <summary>
		/// Upper-left, upper-right and lower-left corners: the three-point form GDI+ uses to place
		/// an image, scaled into the destination.
		/// </summary>
		protected void DrawImage(GraphicsCache cache, Image image, RectangleF screen, RectangleF source, ColorMatrix matrix) {
			PointF[] points = new PointF[] {
					new PointF(screen.X, screen.Y),
					new PointF(screen.Right, screen.Y),
					new PointF(screen.X, screen.Bottom)
				};
			cache.DrawImage(image, points, source, matrix);
		}
		protected virtual void DrawTwoImages(CalendarControlInfoArgs e, Image image1, Image image2, Rectangle srcRect1, RectangleF destRect1,
			Rectangle srcRect2, RectangleF destRect2, float opacity1, float opacity2) {
			// One matrix is created on the first non-zero opacity and then mutated for the second
			// image, after the first image has already been drawn with it.
			ColorMatrix m = null;
			if(opacity1 != 0f) {
				m = GetOpacityMatrix(m, opacity1);
				DrawImage(e.Cache, image1, destRect1, srcRect1, m);
			}
			if(opacity2 != 0f) {
				m = GetOpacityMatrix(m, opacity2);
				DrawImage(e.Cache, image2, destRect2, srcRect2, m);
			}
		}
		/// <summary>
		/// The DirectX bitmap is preferred; without one, the GDI+ image is used and must not be
		/// null.
		/// </summary>
		Size GetSize(Image image, RenderBitmap bitmap) {
			if(bitmap != null) return bitmap.Size;
			return image.Size;
		}
		protected virtual void DrawSwitchInOut(CalendarControlInfoArgs e) {
			// One source rectangle sized from the current snapshot serves both images, so both are
			// cut from the same area at the origin. The current state goes to NextStateCurrBounds
			// at NextOpacity and the previous state to CurrStateBounds at Opacity, the previous
			// one drawn last.
			Rectangle srcRect = new Rectangle(Point.Empty, GetSize(e.ViewInfo.CurrStateImage, e.ViewInfo.CurrStateBitmap));
			if(((IDirectXClient)e.ViewInfo.Calendar).UseDirectXPaint) {
				DrawTwoBitmaps(e, e.ViewInfo.CurrStateBitmap, e.ViewInfo.PrevStateBitmap, srcRect, e.ViewInfo.NextStateCurrBounds, srcRect, e.ViewInfo.CurrStateBounds, e.ViewInfo.NextOpacity, e.ViewInfo.Opacity);
				return;
			}
			DrawTwoImages(e, e.ViewInfo.CurrStateImage, e.ViewInfo.PrevStateImage, srcRect, e.ViewInfo.NextStateCurrBounds, srcRect, e.ViewInfo.CurrStateBounds, e.ViewInfo.NextOpacity, e.ViewInfo.Opacity);
		}
		[CLSCompliant(false)]
		protected int GetWidth(Image image, RenderBitmap bitmap) {
			if(bitmap != null) return bitmap.Size.Width;
			return image.Width;
		}
		[CLSCompliant(false)]
		protected int GetHeight(Image image, RenderBitmap bitmap) {
			if(bitmap != null) return bitmap.Size.Height;
			return image.Height;
		}
		protected virtual void DrawHorizontalSwitchState(CalendarControlInfoArgs e) {
			int width = e.ViewInfo.CalendarsClientBounds.Width;
			bool useDirectX = ((IDirectXClient)e.ViewInfo.Calendar).UseDirectXPaint;
			// deltaF is how far the slide has moved in pixels, e.g. progress 0.25 over a
			// 200-pixel-wide area gives 50. SwitchToLeft scrolls forward, so the new month enters
			// from the right; SwitchToRight brings it in from the left.
			float deltaF = e.ViewInfo.AnimatedContentProgress * width;
			CalendarScrollInfo info = new CalendarScrollInfo();
			info.Calculate(e.ViewInfo.CalendarsClientBounds, width, Orientation.Horizontal, deltaF, e.ViewInfo.SwitchType != SwitchStateType.SwitchToRight);
			if(useDirectX) {
				DirectXProvider provider = e.ViewInfo.Calendar.GetDirectXProvider();
				// Under DirectX the old snapshot is drawn only when its rounded screen rectangle
				// meets the clip's maximum bounds; the GDI+ branch draws both slices.
				if(e.Cache.ClipInfo.MaximumBounds.IntersectsWith(ToRect(info.PrevScreenBounds))) {
					provider.DirectXPaint.DrawWicBitmap(e.ViewInfo.PrevStateBitmap, info.PrevScreenBounds, info.PrevSourceBounds);
				}
				provider.DirectXPaint.DrawWicBitmap(e.ViewInfo.CurrStateBitmap, info.NextScreenBounds, info.NextSourceBounds);
			}
			else {
				e.Cache.DrawImage(e.ViewInfo.PrevStateImage, info.PrevScreenBounds, info.PrevSourceBounds, GraphicsUnit.Pixel);
				e.Cache.DrawImage(e.ViewInfo.CurrStateImage, info.NextScreenBounds, info.NextSourceBounds, GraphicsUnit.Pixel);
			}
		}
		protected virtual void DrawCalendars(CalendarControlInfoArgs info) {
			CalendarViewInfoBase viewInfo = info.ViewInfo;
			// During a switch animation the snapshots stand in for all month blocks, so no block
			// is painted on its own.
			if(viewInfo.SwitchState) {
				DrawCalendarsSwitchState(info);
				return;
			}
			ObjectPainter painter = GetCalendarPainter();
			Rectangle maxBounds = info.Cache.ClipInfo.MaximumBounds;
			// When cell lines are drawn, each block is widened and heightened by one scaled pixel
			// so the line along its right and bottom edges counts in the visibility test; a block
			// is painted only if that enlarged rectangle overlaps the clip's maximum bounds.
			int width = viewInfo.Calendar.DrawCellLines ? viewInfo.ScaleInteger(1) : 0;
			foreach(CalendarObjectViewInfo calendarInfo in viewInfo.Calendars) {
				Rectangle r = calendarInfo.Bounds;
				r.Width += width; r.Height += width;
				if(maxBounds.Contains(r) || r.Contains(maxBounds) || maxBounds.IntersectsWith(r)) {
					painter.DrawObject(new CYMENEX.XtraEditors.Calendar.CalendarControlObjectInfoArgs(info, calendarInfo, info.Cache));
				}
			}
		}
		protected virtual void DrawBackground(CalendarControlInfoArgs info) {
			CalendarViewInfoBase viewInfo = info.ViewInfo;
			if(viewInfo.SuppressDrawBackground) return;
			viewInfo.PaintAppearance.FillRectangle(info.Cache, info.ViewInfo.Bounds);
		}
		Rectangle[] ExcludeRectangle(Rectangle bounds, Rectangle exclude) {
			Rectangle[] res = new Rectangle[] { Rectangle.Empty, Rectangle.Empty, Rectangle.Empty, Rectangle.Empty };
			if(exclude.X > bounds.X)
				res[0] = new Rectangle(bounds.X, bounds.Y, exclude.X - bounds.X, bounds.Height);
			if(exclude.Right < bounds.Right)
				res[1] = new Rectangle(exclude.Right, bounds.Y, bounds.Right - exclude.Right, bounds.Height);
			int x = Math.Max(exclude.X, bounds.X);
			int w = Math.Min(exclude.Right, bounds.Right) - x;
			if(w <= 0) return res;
			if(exclude.Y > bounds.Y)
				res[2] = new Rectangle(x, bounds.Y, w, exclude.Y - bounds.Y);
			if(exclude.Bottom < bounds.Bottom)
				res[3] = new Rectangle(x, exclude.Bottom, w, bounds.Bottom - exclude.Bottom);
			return res;
		}
	}
	#endregion
}
