/*
 * Classic-new variant of the calendar painter: it swaps in its own month-block and header painters
 * and replaces the left/right slide with a cross-fade of the previous and current snapshots over
 * the whole calendars area.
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
	#region ClassicNewCalendarPainter
	public class ClassicNewCalendarPainter : CalendarPainter {
		protected override CalendarObjectPainterBase GetCalendarPainter() {
			return new ClassicNewCalendarObjectPainter();
		}
		public override CalendarHeaderObjectPainter HeaderPainter {
			get {
				return new ClassicNewCalendarHeaderObjectPainter();
			}
		}
		/// <summary>
		/// Both snapshots use the same full-area source and destination. Under DirectX the current
		/// snapshot goes on top at opacity progress, e.g. 0.3 at 30% of the animation; with
		/// DirectComposition the old one also fades out at 1 - progress, otherwise it stays opaque
		/// beneath. The GDI+ path draws the old image opaque and the new one through an alpha
		/// matrix at progress.
		/// </summary>
		protected override void DrawHorizontalSwitchState(CalendarControlInfoArgs e) {
			RectangleF sourceRect = new RectangleF(0, 0, e.ViewInfo.CalendarsClientBounds.Width, e.ViewInfo.CalendarsClientBounds.Height);
			RectangleF destRect = new RectangleF(e.ViewInfo.CalendarsClientBounds.X, e.ViewInfo.CalendarsClientBounds.Y, e.ViewInfo.CalendarsClientBounds.Width, e.ViewInfo.CalendarsClientBounds.Height);
			float progress = e.ViewInfo.AnimatedContentProgress;
			if(((IDirectXClient)e.ViewInfo.Calendar).UseDirectXPaint) {
				DirectXProvider provider = e.ViewInfo.Calendar.GetDirectXProvider();
				if(e.ViewInfo.Calendar.UseDirectComposition) {
					provider.DirectXPaint.DrawWicBitmap(e.ViewInfo.PrevStateBitmap, destRect, sourceRect, 1 - progress);
				}
				else {
					provider.DirectXPaint.DrawWicBitmap(e.ViewInfo.PrevStateBitmap, destRect, sourceRect);
				}
				provider.DirectXPaint.DrawWicBitmap(e.ViewInfo.CurrStateBitmap, destRect, sourceRect, progress);
			}
			else {
				e.Cache.DrawImage(e.ViewInfo.PrevStateImage, destRect, sourceRect, GraphicsUnit.Pixel);
				e.Cache.DrawImage(e.ViewInfo.CurrStateImage, ToRect(destRect), sourceRect.X, sourceRect.Y, sourceRect.Width, sourceRect.Height, GetOpacityMatrix(null, progress));
			}
		}
	}
	#endregion
}
