/*
 * Paints the calendar footer's Today, Clear, OK and Cancel buttons, each only when its Show flag
 * is set. Each button takes the caller's graphics cache only for the time it is drawn. The button
 * is drawn from a running animation frame when one exists. Otherwise the paint style's button
 * painter draws it.
 */
namespace CYMENEX.XtraEditors.Drawing {
	using System.Drawing.Drawing2D;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Drawing.Animation;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Calendar;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.Skins;
	using CYMENEX.Skins.Helpers;
	/// <summary>
	/// Adds nothing, so Vista date-edit footers paint exactly as the base painter does.
	/// </summary>
	public class VistaDateEditCalendarFooterObjectPainter : CalendarFooterObjectPainter {
	}
	public class CalendarFooterObjectPainter {
		public virtual void Draw(CalendarControlInfoArgs info) {
			// Assumes the view info is a CalendarViewInfo whose Footer is a
			// CalendarFooterViewInfo; the casts throw otherwise.
			CalendarFooterViewInfo vi = (CalendarFooterViewInfo)((CalendarViewInfo)info.ViewInfo).Footer;
			if(vi.ShowTodayButton) DrawButton(info, vi.TodayButtonInfo);
			if(vi.ShowClearButton) DrawButton(info, vi.ClearButtonInfo);
			if(vi.ShowOkButton) DrawButton(info, vi.OkButtonInfo);
			if(vi.ShowCancelButton) DrawButton(info, vi.CancelButtonInfo);
		}
		protected virtual void DrawButton(CalendarControlInfoArgs info, EditorButtonObjectInfoArgs buttonInfo) {
			CalendarFooterViewInfo vi = (CalendarFooterViewInfo)((CalendarViewInfo)info.ViewInfo).Footer;
			try {
				// The button args borrow the current cache, and the finally block clears it again
				// even when an animation frame returns early.
				buttonInfo.Cache = info.Cache;
				// Animation is skipped while the calendar suppresses animation frames, so the
				// static painter is used then.
				if(!vi.Calendar.SuppressDrawAnimationFrame) { 
					var animationInfo = (BitmapBaseAnimationInfo)XtraAnimator.Current.Get(info.ViewInfo.Calendar, buttonInfo);
					// If the animator drew a frame for this button, the normal painter is skipped.
					if(animationInfo != null && XtraAnimator.Current.DrawFrame(info.Cache, animationInfo)) return;
				}
				vi.ViewInfo.PaintStyle.ButtonPainter.DrawObject(buttonInfo);
			}
			finally {
				buttonInfo.Cache = null;
			}
		}
	}
}
