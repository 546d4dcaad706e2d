/*
 * Fluent variant of the calendar painter: it uses its own month-block and header painters and
 * animates left/right switches as a vertical slide of one row height instead of a slide across the
 * full width.
 */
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
	#region FluentCalendarPainter
	public class FluentCalendarPainter : CalendarPainter {
		protected override CalendarObjectPainterBase GetCalendarPainter() {
			return new FluentCalendarObjectPainter();
		}
		public override CalendarHeaderObjectPainter HeaderPainter {
			get {
				return new FluentCalendarHeaderObjectPainter();
			}
		}
		protected override void DrawHorizontalSwitchState(CalendarControlInfoArgs e) {
			// The row height is the scroll length. With a 240-pixel-high area, 40-pixel rows and
			// progress 0.5, deltaF is 20; scrolling forward, the old snapshot fills the top 220
			// pixels from source Y 20, and the new one's 20-pixel strip from source Y 200 fills
			// the bottom. SwitchToRight scrolls backward and brings the strip in at the top from
			// source Y 20.
			int width = e.ViewInfo.GetRowHeight();
			bool useDirectX = ((IDirectXClient)e.ViewInfo.Calendar).UseDirectXPaint;
			float deltaF = e.ViewInfo.AnimatedContentProgress * width;
			CalendarScrollInfo info = new CalendarScrollInfo();
			info.Calculate(e.ViewInfo.CalendarsClientBounds, width, Orientation.Vertical, deltaF, e.ViewInfo.SwitchType != SwitchStateType.SwitchToRight);
			if(useDirectX) {
				DirectXProvider provider = e.ViewInfo.Calendar.GetDirectXProvider();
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
	}
	#endregion
}
