/*
 * Turns time regions into view infos that record which cells of a cell container each region
 * covers. CalculateTo filters regions by resource and expands each into concrete intervals, one
 * per occurrence for recurring regions. It keeps those that overlap the container, and Layout
 * clips and rounds each one and maps it to a first and last cell index. Subclasses supply the
 * rounding and may reshape the intervals; the year view clips them to one month and can split them
 * by week.
 */
namespace CYMENEX.XtraScheduler.Internal {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CYMENEX.Utils.Extensions;
	using CYMENEX.XtraScheduler.Drawing;
	using CYMENEX.XtraScheduler.Native;

	internal abstract class TimeRegionCalculatorBase {
		protected abstract TimeInterval RoundInterval(TimeInterval actualInterval);

		protected SchedulerViewCellContainer CellContainer { get; }

		protected virtual TimeInterval CellContainerInterval => CellContainer.Interval;
		protected TimeZoneHelper TimeZoneHelper { get; }
		public TimeRegionCalculatorBase(SchedulerViewCellContainer cellContainer, TimeZoneHelper timeZoneHelper) {
			CellContainer = cellContainer;
			TimeZoneHelper = timeZoneHelper;
		}

		public void CalculateTo(IList<TimeRegion> timeRegions, List<TimeRegionViewInfo> timeRegionInfos) {
			foreach (TimeRegion region in timeRegions) {
				// A region with resource ids applies only to containers of those resources, but a
				// container for the empty resource accepts every region.
				if ((region.ResourceIds.Count > 0) && ((CellContainer.Resource.Id != EmptyResourceId.Id)) && !region.ResourceIds.Contains(CellContainer.Resource.Id))
					continue;
				
				foreach (TimeInterval timeInterval in CalculateIntervals(region)) {
					if (!CellContainerInterval.IntersectsWithExcludingBounds(timeInterval))
						continue;
					TimeRegionViewInfo viewInfo = new TimeRegionViewInfo(region);
					viewInfo.ColorIndex = region.Editable ? 1 : 0;
					// Layout can still reject an overlapping interval if rounding empties it or no
					// cell overlaps it.
					if (Layout(timeInterval, viewInfo))
						timeRegionInfos.Add(viewInfo);
				}
			}
		}

		protected virtual IEnumerable<TimeInterval> CalculateIntervals(TimeRegion timeRegion) {
			return TimeRegionIntervalsCalculator.Calculate(timeRegion, CellContainerInterval, TimeZoneHelper);
		}

		protected virtual bool Layout(TimeInterval timeRegionInterval, TimeRegionViewInfo timeRegionInfo) {
			TimeInterval actualInterval = CellContainerInterval.Intersect(timeRegionInterval);
			actualInterval = RoundInterval(actualInterval);
			if (TimeInterval.IsEmpty(actualInterval))
				return false;
			int firstCellIndex = -1;
			int lastCellIndex = -1;
			bool prev = false;
			// Overlap is half-open, so 9:00–10:30 hits cells 9–10 and 10–11 but not 8–9.
			// firstCellIndex resets at each new run of hits, so it ends at the start of the last
			// run.
			for (int i = 0; i < CellContainer.Cells.Count; i++) {
				bool cur = !(actualInterval.End <= CellContainer.Cells[i].Interval.Start) &&
						   !(actualInterval.Start >= CellContainer.Cells[i].Interval.End);
				if (cur) {
					lastCellIndex = i;
					if (!prev)
						firstCellIndex = i;
				}
				prev = cur;
			}
			timeRegionInfo.FirstCellIndex = firstCellIndex;
			timeRegionInfo.LastCellIndex = lastCellIndex;
			timeRegionInfo.Interval = actualInterval;
			return timeRegionInfo.FirstCellIndex >= 0 && !(timeRegionInfo.LastCellIndex < 0);
		}
	}

	internal class YearViewTimeRegionCalculator : MonthViewTimeRegionCalculator {
		TimeInterval Interval { get; set; }
		public YearViewTimeRegionCalculator(YearHorizontalMonthViewInfo cellContainer, TimeZoneHelper timeZoneHelper)
			: base(cellContainer, timeZoneHelper) {
			// With out-of-scope days shown, regions clip to the whole container. Otherwise they
			// clip to the month that holds the container's midpoint, ending one day after
			// GetEndOfMonth.
			if (cellContainer.CanShowOutOfScopeDays)
				Interval = cellContainer.Interval;
			else {
				DateTime dateTime = DateTimeHelper.CalcMiddleOfInterval(cellContainer.Interval);

				Interval = new TimeInterval(DateTimeHelper.GetBeginOfMonth(dateTime), DateTimeHelper.GetEndOfMonth(dateTime).AddDays(1));
			}
		}

		protected override IEnumerable<TimeInterval> CalculateIntervals(TimeRegion timeRegion) {
			return
				TimeRegionIntervalsCalculator.Calculate(timeRegion, CellContainerInterval, TimeZoneHelper, CompressWeekEnd)
					.Select(x => x.Intersect(Interval))
					.Where(x => x.Duration.Ticks > 0);
		}
	}

	internal static class TimeRegionIntervalsCalculator {
		/// <summary>
		/// A non-recurring region yields its own start–end interval without checking it against
		/// interval, so callers must filter. A recurring region yields one region-length interval
		/// per occurrence from interval.Start to the earlier of interval.End and the sequence end,
		/// skipping starts listed in ExceptionDates.
		/// </summary>
		public static IEnumerable<TimeInterval> Calculate(TimeRegion region, TimeInterval interval, TimeZoneHelper tze) {
			TimeSpan duration = region.End - region.Start;
			if (region.Recurrence != null) {
				OccurrenceCalculator calculator = OccurrenceCalculator.CreateInstance(region.Recurrence, tze.ClientTimeZone);
				TimeInterval seqInterval = calculator.CalcSequenceInterval((IRecurrenceInfo)region.Recurrence, duration);
				if (!interval.IntersectsWith(seqInterval))
					return new List<TimeInterval>();
				TimeInterval possibleOccurrenceInterval = new TimeInterval(interval.Start, DateTimeHelper.Min(interval.End, seqInterval.End));
				return calculator.CalcOccurrences(possibleOccurrenceInterval, region.Recurrence, duration).Except(region.ExceptionDates).Select(x =>new TimeInterval(x, duration));
			}
			return new TimeInterval(region.Start, region.End).Yield();
		}

		/// <summary>
		/// With splitOnSunday, a piece starting Monday to Thursday runs to Saturday or to the
		/// interval end, and pieces starting Friday, Saturday or Sunday are one day long. For
		/// example, Monday 00:00 to the next Tuesday 00:00 gives Mon–Sat, Sat–Sun, Sun–Mon and
		/// Mon–Tue.
		/// </summary>
		public static List<TimeInterval> Calculate(TimeRegion region, TimeInterval interval, TimeZoneHelper tze, bool splitOnSunday) {
			var intervals = Calculate(region, interval, tze);
			if (!splitOnSunday)
				return intervals.ToList();
			var result= new List<TimeInterval>();
			foreach (var item in intervals) {
				var start = item.Start;
				while (start < item.End) {
					var day = start.DayOfWeek;
					var rest = DateTimeHelper.Min(item.End - start, TimeSpan.FromDays(6 - (int)day));
					if ((int)start.DayOfWeek == 0 || start.DayOfWeek == DayOfWeek.Saturday || start.DayOfWeek == DayOfWeek.Friday)
						rest = TimeSpan.FromDays(1);
					result.Add(new TimeInterval(start, rest));
					start += rest;
				}
			}
			return result;
		}

	}
}
