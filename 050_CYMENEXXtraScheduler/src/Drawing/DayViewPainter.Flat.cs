#region Using Directives

using System.Windows.Forms;

using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.Helpers;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Flat;
using CYMENEX.Utils.WXPaint;
using CYMENEX.Drawing;
using CYMENEX.XtraScheduler.Drawing.Internal;
#if SILVERLIGHT
#else
using CYMENEX.Utils.Export;
using CYMENEX.Utils.Drawing.Helpers.NativeMethods;
#endif

#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerUltraFlatPaintStyle
	public class SchedulerUltraFlatPaintStyle : SchedulerPaintStyle {
		public override string Name { get { return "UltraFlat"; } }
		public override ViewPainter CreateDayViewPainter(bool isRightToLeft) {
			DayViewPainterUltraFlat painter = new DayViewPainterUltraFlat(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateWorkWeekViewPainter(bool isRightToLeft) {
			WorkWeekViewPainterUltraFlat painter = new WorkWeekViewPainterUltraFlat(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateWeekViewPainter(bool isRightToLeft) {
			WeekViewPainterUltraFlat painter = new WeekViewPainterUltraFlat(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateMonthViewPainter(bool isRightToLeft) {
			MonthViewPainterUltraFlat painter = new MonthViewPainterUltraFlat(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateTimelineViewPainter(bool isRightToLeft) {
			TimelineViewPainterUltraFlat painter = new TimelineViewPainterUltraFlat(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateYearViewPainter(bool isRightToLeft) {
			YearViewPainterUltraFlat painter = new YearViewPainterUltraFlat(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateGanttViewPainter(bool isRightToLeft) {
			GanttViewPainterUltraFlat painter = new GanttViewPainterUltraFlat(isRightToLeft);
			painter.Initialize();
			return painter;
		}
		public override ViewPainter CreateAgendaViewPainter(bool isRightToLeft) {
			AgendaViewPainterUltraFlat painter = new AgendaViewPainterUltraFlat(isRightToLeft);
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
				fStyle = LookAndFeelStyle.UltraFlat;
				fUseWindowsXPTheme = false;
				fUseDefaultLookAndFeel = false;
			}
		}
		#endregion
	}
	#endregion
}
