/*
 * Paints the Vista-style calendar header: today button, caption button, month arrows and, in Month
 * view only, a second pair of arrows for years. Each element goes through the same two steps: if
 * animation frames are not suppressed and the animator reports that it drew a frame for that
 * element, nothing more is drawn; otherwise the paint style's navigation button painter draws it
 * statically. In a switch state the header is drawn the same way as normally.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors.Drawing {
	#region VistaDateEditCalendarHeaderObjectPainter
	public class VistaDateEditCalendarHeaderObjectPainter : CalendarHeaderObjectPainter {
		protected override void DrawContent(CalendarHeaderInfoArgs info) {
			DrawTodayButton(info);
			DrawCaptionButton(info);
			// When the header is not a VistaCalendarHeaderViewInfo, its per-button Show flags
			// cannot be read, so every arrow allowed by the navigation settings is drawn.
			VistaCalendarHeaderViewInfo header = info.ViewInfo.Header as VistaCalendarHeaderViewInfo;
			if(info.ViewInfo.Header.ShowMonthNavigationButtons) {
				if(header == null || header.ShowMonthDecreaseButton)
					DrawBackwardArrow(info);
				if(header == null || header.ShowMonthIncreaseButton)
					DrawForwardArrow(info);
			}
			// Year arrows also require the calendar's View to be Month; other views get none.
			if(info.ViewInfo.Header.ShowYearNavigationButtons) {
				if(info.ViewInfo.Calendar.View == CalendarView.Month) {
					if(header == null || header.ShowYearDecreaseButton)
						DrawBackwardArrow2(info);
					if(header == null || header.ShowYearIncreaseButton)
						DrawForwardArrow2(info);
				}
			}
		}
		protected virtual void DrawForwardArrow2(CalendarHeaderInfoArgs info) {
			VistaCalendarHeaderViewInfo viewInfo = (VistaCalendarHeaderViewInfo)info.Header;
			// The animator is tried first, so an element in the middle of a transition shows its
			// current frame instead of the static image.
			if(!viewInfo.Calendar.SuppressDrawAnimationFrame && XtraAnimator.Current.DrawFrame(info.Cache, viewInfo.Calendar, viewInfo.ForwardArrow2)) return;
			info.ViewInfo.PaintStyle.NavigationButtonPainter.DrawObject(new CalendarNavigationButtonInfoArgs(info.Cache, viewInfo.ForwardArrow2));
		}
		protected virtual void DrawBackwardArrow2(CalendarHeaderInfoArgs info) {
			VistaCalendarHeaderViewInfo viewInfo = (VistaCalendarHeaderViewInfo)info.Header;
			if(!viewInfo.Calendar.SuppressDrawAnimationFrame && XtraAnimator.Current.DrawFrame(info.Cache, viewInfo.Calendar, viewInfo.BackwardArrow2)) return;
			info.ViewInfo.PaintStyle.NavigationButtonPainter.DrawObject(new CalendarNavigationButtonInfoArgs(info.Cache, viewInfo.BackwardArrow2));
		}
		/// <summary>
		/// Replaces the base switch-state drawing, so the header buttons render as usual during a
		/// switch.
		/// </summary>
		protected override void DrawSwitchState(CalendarHeaderInfoArgs info) {
			DrawContent(info);
		}
		protected virtual void DrawCaptionButton(CalendarHeaderInfoArgs info) {
			VistaCalendarHeaderViewInfo viewInfo = (VistaCalendarHeaderViewInfo)info.Header;
			if(!viewInfo.Calendar.SuppressDrawAnimationFrame && XtraAnimator.Current.DrawFrame(info.Cache, viewInfo.Calendar, viewInfo.CaptionButton)) return;
			info.ViewInfo.PaintStyle.NavigationButtonPainter.DrawObject(new CalendarNavigationButtonInfoArgs(info.Cache, viewInfo.CaptionButton));
		}
		protected virtual void DrawTodayButton(CalendarHeaderInfoArgs info) {
			VistaCalendarHeaderViewInfo viewInfo = (VistaCalendarHeaderViewInfo)info.Header;
			// A hidden today button returns before the animator is consulted.
			if(!viewInfo.ShowTodayButton) return;
			if(!viewInfo.Calendar.SuppressDrawAnimationFrame && XtraAnimator.Current.DrawFrame(info.Cache, viewInfo.Calendar, viewInfo.TodayButton)) return;
			info.ViewInfo.PaintStyle.NavigationButtonPainter.DrawObject(new CalendarNavigationButtonInfoArgs(info.Cache, viewInfo.TodayButton));
		}
		protected virtual void DrawForwardArrow(CalendarHeaderInfoArgs info) {
			VistaCalendarHeaderViewInfo viewInfo = (VistaCalendarHeaderViewInfo)info.Header;
			if(!viewInfo.Calendar.SuppressDrawAnimationFrame && XtraAnimator.Current.DrawFrame(info.Cache, viewInfo.Calendar, viewInfo.ForwardArrow)) return;
			info.ViewInfo.PaintStyle.NavigationButtonPainter.DrawObject(new CalendarNavigationButtonInfoArgs(info.Cache, viewInfo.ForwardArrow));
		}
		protected virtual void DrawBackwardArrow(CalendarHeaderInfoArgs info) {
			VistaCalendarHeaderViewInfo viewInfo = (VistaCalendarHeaderViewInfo)info.Header;
			if(!viewInfo.Calendar.SuppressDrawAnimationFrame && XtraAnimator.Current.DrawFrame(info.Cache, viewInfo.Calendar, viewInfo.BackwardArrow)) return;
			info.ViewInfo.PaintStyle.NavigationButtonPainter.DrawObject(new CalendarNavigationButtonInfoArgs(info.Cache, viewInfo.BackwardArrow));
		}
	}
	#endregion
}
