/*
 * Scrolls the day view so that its top row shows the time that CalcActualTime derives from the
 * target view start, once the base more-button command has chosen where to navigate.
 */
using System;

using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Commands {
	public class NavigateMoreButtonDayViewWinCommand : NavigateMoreButtonWinCommand {
		public NavigateMoreButtonDayViewWinCommand(SchedulerControl control, TimeInterval interval, Resource resource, DateTime viewStart)
			: base(control, interval, resource, viewStart) {
		}
		protected internal override void PerformNavigation() {
			// The cast assumes the active inner view is a day view; any other view type throws
			// InvalidCastException.
			InnerDayView innerDayView = (InnerDayView)InnerControl.ActiveView;
			TimeSpan actualDayStart = CalcActualTime(innerDayView, TargetViewStart);
			DayView dayView = this.SchedulerControl.ActiveView as DayView;
			// Animation follows the view's scroll-animation setting and is set before TopRowTime
			// changes.
			dayView.ShouldAnimatePosition = dayView.AllowScrollAnimation;
			dayView.TopRowTime = actualDayStart;
		}
	}
}
