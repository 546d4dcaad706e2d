/*
 * Restricts which days and hours a scheduler time scale shows to the working days and working
 * hours taken from a SchedulerControl. Each type reads its settings live from the control on every
 * visibility check. When no control (or, for hours, no timeline view) is available, each falls
 * back to a default that leaves every date visible.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Security;

using CYMENEX.Utils;
using XtraPrinting = CYMENEX.XtraScheduler.Printing;
using CYMENEX.XtraScheduler.Internal;


namespace CYMENEX.XtraScheduler {
	#region TimeScaleWorkDay
	public class TimeScaleWorkDay : TimeScaleDay {
		SchedulerControl control;
		public TimeScaleWorkDay(SchedulerControl control) {
			this.control = control;
		}
		protected internal override string DefaultDisplayName { get { return XtraScheduler.Localization.SchedulerLocalizer.GetString(XtraScheduler.Localization.SchedulerStringId.TimeScaleWorkDayCaption); } }
		protected internal override string DefaultMenuCaption { get { return XtraScheduler.Localization.SchedulerLocalizer.GetString(XtraScheduler.Localization.SchedulerStringId.TimeScaleWorkDayItem); } }
		/// <summary>
		/// Without a control, a collection holding only WeekDays.EveryDay is built on each access,
		/// so every date counts as a work day.
		/// </summary>
		WorkDaysCollection WorkDays {
			get {
				if (control != null)
					return control.WorkDays;
				else
					return new WorkDaysCollection() { WeekDays.EveryDay };
			}
		}
		public override bool IsDateVisible(DateTime date) {
			return WorkDays.IsWorkDay(date);
		}
	}
	#endregion
	#region TimeScaleWorkHour
	public class TimeScaleWorkHour : TimeScaleHour {
		private SchedulerControl control;
		public TimeScaleWorkHour(SchedulerControl control) {
			this.control = control;
		}
		protected internal override string DefaultDisplayName { get { return XtraScheduler.Localization.SchedulerLocalizer.GetString(XtraScheduler.Localization.SchedulerStringId.TimeScaleWorkHourCaption); } }
		protected internal override string DefaultMenuCaption { get { return XtraScheduler.Localization.SchedulerLocalizer.GetString(XtraScheduler.Localization.SchedulerStringId.TimeScaleWorkHourItem); } }
		/// <summary>
		/// The fallback spans midnight to one full day; the timeline view's own WorkTime is used
		/// whenever both the control and its view exist.
		/// </summary>
		TimeOfDayInterval WorkTime {
			get {
				if (control != null && control.TimelineView != null)
					return control.TimelineView.WorkTime;
				else
					return new TimeOfDayInterval(TimeSpan.Zero, TimeSpan.FromDays(1));
			}
		}
		int StartHour {
			get { return WorkTime.Start.Hours; }
		}
		/// <summary>
		/// Only the Hours component is read, so minutes are dropped, and the one-day fallback gives
		/// End.Hours = 0 because TimeSpan.FromDays(1) is 1.00:00:00.
		/// </summary>
		int EndHour {
			get { return WorkTime.End.Hours; }
		}
		/// <summary>
		/// A start not below the end is treated as a span crossing midnight: start 22, end 6 shows
		/// hour 23 and hour 3 but hides hour 12. With the fallback, start 0 and end 0 take this
		/// branch and every hour passes.
		/// </summary>
		public override bool IsDateVisible(DateTime date) {
			if (StartHour >= EndHour)
				return date.Hour >= StartHour || date.Hour < EndHour;
			else
				return date.Hour >= StartHour && date.Hour < EndHour;
		}
	}
	#endregion
}
