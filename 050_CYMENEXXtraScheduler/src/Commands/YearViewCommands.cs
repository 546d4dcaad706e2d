/*
 * Implements keyboard selection moves in the year view. Down and up move to the matching position
 * in the next or previous month, next and previous move by one day, and each Extend variant
 * differs only by turning on ExtendSelection. YearViewSelectionCommand supplies the InnerYearView
 * and a day time scale. Each concrete command computes the new one-day selection, the amount to
 * shift the visible intervals, and a containment test against InnerVisibleIntervals.
 */
using System;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	#region YearViewMoveDownCommand
	public class YearViewMoveDownCommand : YearViewSelectionCommand {
		public YearViewMoveDownCommand(ISchedulerCommandTarget target) : base(target) {
		}
		public override SchedulerCommandId Id { get { return SchedulerCommandId.YearViewMoveDown; } }
		/// <summary>
		/// Keeps the day's distance from its rounded month start, adding date - monthStart to the
		/// rounded start of the next month's last date. A result outside the next month is clamped
		/// to the nearer edge. Two days past the last date makes the first difference larger, so
		/// the last date is chosen. Three days before the first date makes it negative, so the
		/// first date is chosen.
		/// </summary>
		protected internal override TimeInterval CalcNewSelectionInterval(TimeInterval selectionInterval) {
			FatMonthIntervalCollection calendar = (FatMonthIntervalCollection)View.InnerVisibleIntervals;
			DateTime date = selectionInterval.Start;
			DateTime monthStart = calendar.RoundToStartForSelection(date);
			DateTime monthEnd = calendar.RoundToEndForSelection(date);
			DateTime nextMonthFirstDate = DateTimeHelper.GetBeginOfMonth(date.AddMonths(1));
			DateTime nextMonthLastDate = DateTimeHelper.GetEndOfMonth(nextMonthFirstDate);
			DateTime nextMonthDate = calendar.RoundToStartForSelection(nextMonthLastDate).Add(date - monthStart);
			if(nextMonthDate.Month != nextMonthFirstDate.Month) {
				if((nextMonthDate - nextMonthFirstDate) > (nextMonthLastDate - nextMonthDate))
					nextMonthDate = nextMonthLastDate;
				else
					nextMonthDate = nextMonthFirstDate;
			}
			// The result is always a single day, whatever the length of the incoming interval.
			return new TimeInterval(nextMonthDate, DateTimeHelper.DaySpan);
		}
		/// <summary>
		/// The visible intervals shift by one week when the new selection ends after the first day
		/// of the month containing the visible end; otherwise they do not shift.
		/// </summary>
		protected internal override TimeSpan CalcVisibleIntervalsOffset() {
			if(NewSelectionInterval.End > DateTimeHelper.GetBeginOfMonth(View.InnerVisibleIntervals.End))
				return DateTimeHelper.WeekSpan;
			else
				return TimeSpan.Zero;
		}
		/// <summary>
		/// Containment is tested against the collection's overall Start and End, so any interval
		/// between them counts as contained.
		/// </summary>
		protected internal override bool IsViewVisibleIntervalsContainInterval(TimeInterval interval) {
			if(interval.Start < View.InnerVisibleIntervals.Start)
				return false;
			if(interval.End > View.InnerVisibleIntervals.End)
				return false;
			return true;
		}
	}
	#endregion
	#region YearViewExtendMoveDownCommand
	public class YearViewExtendMoveDownCommand : YearViewMoveDownCommand {
		public YearViewExtendMoveDownCommand(ISchedulerCommandTarget target) : base(target) {
		}
		protected internal override bool ExtendSelection { get { return true; } }
	}
	#endregion
	#region YearViewMoveNextDayCommand
	public class YearViewMoveNextDayCommand : YearViewSelectionCommand {
		public YearViewMoveNextDayCommand(ISchedulerCommandTarget target) : base(target) {
		}
		public override SchedulerCommandId Id { get { return SchedulerCommandId.YearViewMoveNextDay; } }
		/// <summary>
		/// Only Start is used, advanced by one day, so a multi-day interval becomes one day here.
		/// </summary>
		protected internal override TimeInterval CalcNewSelectionInterval(TimeInterval selectionInterval) {
			return new TimeInterval(selectionInterval.Start + DateTimeHelper.DaySpan, DateTimeHelper.DaySpan);
		}
		protected internal override TimeSpan CalcVisibleIntervalsOffset() {
			// The visible intervals shift by a day once the new start reaches the first day of the
			// month that contains the visible end.
			if(NewSelectionInterval.Start >= DateTimeHelper.GetBeginOfMonth(View.InnerVisibleIntervals.End))
				return DateTimeHelper.DaySpan;
			else
				return TimeSpan.Zero;
		}
		protected internal override bool IsViewVisibleIntervalsContainInterval(TimeInterval interval) {
			if(interval.Start < View.InnerVisibleIntervals.Start)
				return false;
			if(interval.End > View.InnerVisibleIntervals.End)
				return false;
			return true;
		}
	}
	#endregion
	#region YearViewExtendMoveNextDayCommand
	public class YearViewExtendMoveNextDayCommand : YearViewMoveNextDayCommand {
		public YearViewExtendMoveNextDayCommand(ISchedulerCommandTarget target) : base(target) {
		}
		protected internal override bool ExtendSelection { get { return true; } }
	}
	#endregion
	#region YearViewMovePrevDayCommand
	public class YearViewMovePrevDayCommand : YearViewSelectionCommand {
		public YearViewMovePrevDayCommand(ISchedulerCommandTarget target) : base(target) {
		}
		public override SchedulerCommandId Id { get { return SchedulerCommandId.YearViewMovePrevDay; } }
		protected internal override TimeInterval CalcNewSelectionInterval(TimeInterval selectionInterval) {
			return new TimeInterval(selectionInterval.Start - DateTimeHelper.DaySpan, DateTimeHelper.DaySpan);
		}
		protected internal override TimeSpan CalcVisibleIntervalsOffset() {
			// The threshold is the start of the month containing the visible start plus 15 days. A
			// new start before it shifts the view back one day.
			if(NewSelectionInterval.Start < DateTimeHelper.GetBeginOfMonth(View.InnerVisibleIntervals.Start.AddDays(15)))
				return -DateTimeHelper.DaySpan;
			else
				return TimeSpan.Zero;
		}
		protected internal override bool IsViewVisibleIntervalsContainInterval(TimeInterval interval) {
			if(interval.Start < View.InnerVisibleIntervals.Start)
				return false;
			if(interval.End > View.InnerVisibleIntervals.End)
				return false;
			return true;
		}
	}
	#endregion
	#region YearViewExtendMovePrevDayCommand
	public class YearViewExtendMovePrevDayCommand : YearViewMovePrevDayCommand {
		public YearViewExtendMovePrevDayCommand(ISchedulerCommandTarget target) : base(target) {
		}
		protected internal override bool ExtendSelection { get { return true; } }
	}
	#endregion
	#region YearViewMoveUpCommand
	public class YearViewMoveUpCommand : YearViewSelectionCommand {
		public YearViewMoveUpCommand(ISchedulerCommandTarget target) : base(target) {
		}
		public override SchedulerCommandId Id { get { return SchedulerCommandId.YearViewMoveUp; } }
		/// <summary>
		/// Mirrors the MoveDown calculation using the previous month, with rounding from its first
		/// date and the same clamping to its nearer first or last date.
		/// </summary>
		protected internal override TimeInterval CalcNewSelectionInterval(TimeInterval selectionInterval) {
			FatMonthIntervalCollection calendar = (FatMonthIntervalCollection)View.InnerVisibleIntervals;
			DateTime date = selectionInterval.Start;
			DateTime monthStart = calendar.RoundToStartForSelection(date);
			DateTime monthEnd = calendar.RoundToEndForSelection(date);
			DateTime prevMonthFirstDate = DateTimeHelper.GetBeginOfMonth(date.AddMonths(-1));
			DateTime prevMonthLastDate = DateTimeHelper.GetEndOfMonth(prevMonthFirstDate);
			DateTime nextMonthDate = calendar.RoundToStartForSelection(prevMonthFirstDate).Add(date - monthStart);
			if(nextMonthDate.Month != prevMonthFirstDate.Month) {
				if((nextMonthDate - prevMonthFirstDate) > (prevMonthLastDate - nextMonthDate))
					nextMonthDate = prevMonthLastDate;
				else
					nextMonthDate = prevMonthFirstDate;
			}
			return new TimeInterval(nextMonthDate, DateTimeHelper.DaySpan);
		}
		protected internal override TimeSpan CalcVisibleIntervalsOffset() {
			// Uses the same threshold as MovePrevDay but shifts back a whole week instead of one
			// day.
			if(NewSelectionInterval.Start < DateTimeHelper.GetBeginOfMonth(View.InnerVisibleIntervals.Start.AddDays(15)))
				return -DateTimeHelper.WeekSpan;
			else
				return TimeSpan.Zero;
		}
		protected internal override bool IsViewVisibleIntervalsContainInterval(TimeInterval interval) {
			if(interval.Start < View.InnerVisibleIntervals.Start)
				return false;
			if(interval.End > View.InnerVisibleIntervals.End)
				return false;
			return true;
		}
	}
	#endregion
	#region YearViewExtendMoveUpCommand
	public class YearViewExtendMoveUpCommand : YearViewMoveUpCommand {
		public YearViewExtendMoveUpCommand(ISchedulerCommandTarget target) : base(target) {
		}
		protected internal override bool ExtendSelection { get { return true; } }
	}
	#endregion
	#region YearViewSelectionCommand
	public abstract class YearViewSelectionCommand : SelectionCommand {
		protected YearViewSelectionCommand(ISchedulerCommandTarget target) : base(target) {
		}
		/// <summary>
		/// Hides the base View with the year-view type and casts without a check, so the base view
		/// must be an InnerYearView.
		/// </summary>
		protected internal InnerYearView View { get { return (InnerYearView)base.View; } }
		/// <summary>
		/// Selection steps are measured in whole days.
		/// </summary>
		protected internal override TimeScale CreateScale() {
			return new TimeScaleDay();
		}
	}
	#endregion
}
