/*
 * Provides the Office2003 paint style for the scheduler. Each Create…ViewPainter override builds
 * the matching Office2003 painter for the given right-to-left flag and calls Initialize on it
 * before returning it. The date navigation bar painter takes its resource-tab setting from the
 * scheduler's active view and its DPI scale from this style. The look-and-feel is a nested
 * embedded look-and-feel fixed to the Office2003 style.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using CYMENEX.XtraScheduler.Drawing.Internal;
	using CYMENEX.LookAndFeel;
	using CYMENEX.LookAndFeel.Helpers;

	public class SchedulerOffice2003PaintStyle : SchedulerPaintStyle {
		public override string Name { get { return "Office2003"; } }
		#region CreatePainters
		/// <summary>
		/// Initialize runs before the painter is handed out, so callers always get a ready painter;
		/// every factory below repeats this construct-then-initialize pattern.
		/// </summary>
		public override ViewPainter CreateDayViewPainter(bool isRightToLeft) {
			DayViewPainterOffice2003 result = new DayViewPainterOffice2003(isRightToLeft);
			result.Initialize();
			return result;
		}
		public override ViewPainter CreateWorkWeekViewPainter(bool isRightToLeft) {
			WorkWeekViewPainterOffice2003 result = new WorkWeekViewPainterOffice2003(isRightToLeft);
			result.Initialize();
			return result;
		}
		public override ViewPainter CreateWeekViewPainter(bool isRightToLeft) {
			WeekViewPainterOffice2003 result = new WeekViewPainterOffice2003(isRightToLeft);
			result.Initialize();
			return result;
		}
		public override ViewPainter CreateMonthViewPainter(bool isRightToLeft) {
			MonthViewPainterOffice2003 result = new MonthViewPainterOffice2003(isRightToLeft);
			result.Initialize();
			return result;
		}
		public override ViewPainter CreateTimelineViewPainter(bool isRightToLeft) {
		 	TimelineViewPainterOffice2003 result = new TimelineViewPainterOffice2003(isRightToLeft);
			result.Initialize();
			return result;
		}
		public override ViewPainter CreateYearViewPainter(bool isRightToLeft) {
			YearViewPainterOffice2003 result = new YearViewPainterOffice2003(isRightToLeft);
			result.Initialize();
			return result;
		}
		public override ViewPainter CreateGanttViewPainter(bool isRightToLeft) {
			GanttViewPainterOffice2003 result = new GanttViewPainterOffice2003(isRightToLeft);
			result.Initialize();
			return result;
		}
		public override ViewPainter CreateAgendaViewPainter(bool isRightToLeft) {
			AgendaViewPainterOffice2003 result = new AgendaViewPainterOffice2003(isRightToLeft);
			result.Initialize();
			return result;
		}
		public override DateNavigationBarPainter CreateDateNavigationBarPainter() {
			// Scheduler.ActiveView is read at call time, so the scheduler and its active view must
			// already be set, or this throws; ScaleDPI is copied onto the new painter.
			return new DateNavigationBarPainter(Scheduler.ActiveView.CanShowResourceTab()) { ScaleDPI = ScaleDPI };
		}
		#endregion
		protected internal override UserLookAndFeel CreateUserLookAndFeel() {
			return new SchedulerEmbeddedLookAndFeel();
		}
		/// <summary>
		/// The constructor sets the inherited style fields directly, so this look-and-feel reports
		/// Office2003, ignores the Windows XP theme and does not follow the default look-and-feel.
		/// </summary>
		internal sealed class SchedulerEmbeddedLookAndFeel : EmbeddedLookAndFeel {
			public SchedulerEmbeddedLookAndFeel() : base() {
				this.fStyle = LookAndFeelStyle.Office2003;
				this.fUseWindowsXPTheme = false;
				this.fUseDefaultLookAndFeel = false;
			}
		}
	}
}
