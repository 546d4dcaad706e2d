#region Using Directives

using System.Windows.Forms;

using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.Helpers;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.WXPaint;
using CYMENEX.Utils.Description;
using CYMENEX.XtraScheduler.Drawing.Internal;
#if SILVERLIGHT
#else
using CYMENEX.Utils.Export;
using CYMENEX.Utils.Drawing.Helpers.NativeMethods;
#endif

#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerWindowsXPPaintStyle
	public class SchedulerWindowsXPPaintStyle : SchedulerPaintStyle {
		public override string Name { get { return "WindowsXP"; } }
		public override bool IsAvailable { get { return CYMENEX.Utils.WXPaint.Painter.ThemesEnabled; } }
		public override ViewPainter CreateDayViewPainter(bool isRightToLeft) {
			DayViewPainterWindowsXP painter = new DayViewPainterWindowsXP(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateWorkWeekViewPainter(bool isRightToLeft) {
			WorkWeekViewPainterWindowsXP painter = new WorkWeekViewPainterWindowsXP(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateWeekViewPainter(bool isRightToLeft) {
			WeekViewPainterWindowsXP painter = new WeekViewPainterWindowsXP(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateMonthViewPainter(bool isRightToLeft) {
			MonthViewPainterWindowsXP painter = new MonthViewPainterWindowsXP(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateTimelineViewPainter(bool isRightToLeft) {
			TimelineViewPainterWindowsXP painter = new TimelineViewPainterWindowsXP(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateYearViewPainter(bool isRightToLeft) {
			YearViewPainterWindowsXP painter = new YearViewPainterWindowsXP(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateGanttViewPainter(bool isRightToLeft) {
			GanttViewPainterWindowsXP painter = new GanttViewPainterWindowsXP(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateAgendaViewPainter(bool isRightToLeft) {
			AgendaViewPainterWindowsXP painter = new AgendaViewPainterWindowsXP(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override DateNavigationBarPainter CreateDateNavigationBarPainter() {
			return new DateNavigationBarPainter(Scheduler.ActiveView.CanShowResourceTab()) { ScaleDPI = ScaleDPI };
		}
		protected internal override UserLookAndFeel CreateUserLookAndFeel() {
			return new SchedulerEmbeddedLookAndFeel();
		}
		#region SchedulerEmbeddedLookAndFeel
		internal sealed class SchedulerEmbeddedLookAndFeel : EmbeddedLookAndFeel {
			public SchedulerEmbeddedLookAndFeel() {
				fStyle = LookAndFeelStyle.Flat;
				fUseWindowsXPTheme = true;
				fUseDefaultLookAndFeel = false;
			}
		}
		#endregion
	}
	#endregion
}
