/*
 * Turns a TimeRegion into the intervals that a scheduler view's cell container should mark, with
 * one subclass per view type. Each subclass overrides the TimeRegionCalculatorBase hooks
 * CalculateIntervals and RoundInterval. Month and timeline views pass the container interval to
 * TimeRegionIntervalsCalculator, while week view snaps those results to whole cells. Day view
 * keeps the base calculation and overrides only the container interval and the rounding.
 */
#region Using Directives

using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.WeekView;
using CYMENEX.XtraScheduler.Native;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using Directives

namespace CYMENEX.XtraScheduler.Internal
{
    #region MonthViewTimeRegionCalculator
    class MonthViewTimeRegionCalculator : TimeRegionCalculatorBase
    {
        public MonthViewTimeRegionCalculator(SchedulerViewCellContainer cellContainer, TimeZoneHelper timeZoneHelper)
            : base(cellContainer, timeZoneHelper)
        {
        }

        /// <summary>
        /// Only this view forwards the flag to TimeRegionIntervalsCalculator.
        /// </summary>
        public bool CompressWeekEnd { get; set; }

        protected override IEnumerable<TimeInterval> CalculateIntervals(TimeRegion timeRegion)
        {
            return TimeRegionIntervalsCalculator.Calculate(timeRegion, this.CellContainerInterval, this.TimeZoneHelper, this.CompressWeekEnd);
        }
        protected override TimeInterval RoundInterval(TimeInterval interval)
        {
            // The interval is widened outward to the day scale's Floor and Ceil boundaries.
            TimeScale timeScale = new TimeScaleDay();
            return new TimeInterval(timeScale.Floor(interval.Start), timeScale.Ceil(interval.End));
        }
    }
    #endregion

    #region WeekViewTimeRegionCalculator
    class WeekViewTimeRegionCalculator : TimeRegionCalculatorBase
    {
        public WeekViewTimeRegionCalculator(SchedulerViewCellContainer cellContainer, TimeZoneHelper timeZoneHelper)
            : base(cellContainer, timeZoneHelper)
        {
        }

        protected override IEnumerable<TimeInterval> CalculateIntervals(TimeRegion timeRegion)
        {
            List<TimeInterval> intervals = new List<TimeInterval>();
            // Materialized once so the chunks are not recalculated for every cell.
            List<TimeInterval> timeChunkIntervalsCollection = TimeRegionIntervalsCalculator.Calculate(timeRegion, this.CellContainerInterval, this.TimeZoneHelper).ToList();

            foreach (ITimeCell cell in this.CellContainer.Cells)
            {
                foreach (TimeInterval interval in timeChunkIntervalsCollection)
                {
                    // Excluding bounds means a chunk that only touches a cell's edge does not mark
                    // that cell.
                    if (interval.IntersectsWithExcludingBounds(cell.Interval))
                    {
                        intervals.Add(cell.Interval);
                        // The break adds each cell at most once, even when several chunks overlap
                        // it.
                        break;
                    }
                }
            }
            return intervals;
        }
        protected override TimeInterval RoundInterval(TimeInterval interval)
        {

            TimeScale timeScale = new TimeScaleDay();
            return new TimeInterval(timeScale.Floor(interval.Start), timeScale.Ceil(interval.End));
        }
    }
    #endregion

    #region TimelineViewTimeRegionCalculator
    class TimelineViewTimeRegionCalculator : TimeRegionCalculatorBase
    {
        public TimelineViewTimeRegionCalculator(SchedulerViewCellContainer cellContainer, TimeZoneHelper timeZoneHelper)
            : base(cellContainer, timeZoneHelper)
        {
        }

        /// <summary>
        /// Must be set before RoundInterval runs, because rounding dereferences it.
        /// </summary>
        public TimeScale TimeScale { get; set; }

        protected override IEnumerable<TimeInterval> CalculateIntervals(TimeRegion timeRegion)
        {
            return TimeRegionIntervalsCalculator.Calculate(timeRegion, this.CellContainerInterval, this.TimeZoneHelper);
        }
        protected override TimeInterval RoundInterval(TimeInterval interval)
        {
            DateTime start = this.TimeScale.Floor(interval.Start);
            // Tests the tick just after start, which lies inside the unit beginning at start. If
            // that unit is hidden, start jumps to the next boundary, and this repeats until it
            // reaches a visible unit.
            while (!this.TimeScale.IsDateVisible(start.AddTicks(1)))
            {
                start = this.TimeScale.Ceil(start.AddTicks(1));
            }

            DateTime end = this.TimeScale.Ceil(interval.End);
            // Mirrors the start loop: end moves back one unit at a time while the unit ending at
            // end is hidden.
            while (!this.TimeScale.IsDateVisible(end.AddTicks(-1)))
            {
                end = this.TimeScale.Floor(end.AddTicks(-1));
            }

            // When every unit in the range is hidden, the two loops cross, and an empty interval
            // is returned.
            if (start >= end)
                return TimeInterval.Empty;
            return new TimeInterval(start, end);
        }
    }
    #endregion

    #region DayViewTimeRegionCalculator
    class DayViewTimeRegionCalculator : TimeRegionCalculatorBase
    {
        public DayViewTimeRegionCalculator(SchedulerViewCellContainer cellContainer, TimeZoneHelper timeZoneHelper)
            : base(cellContainer, timeZoneHelper)
        {
        }

        protected override TimeInterval CellContainerInterval
        {
            // Assumes the container is a DayViewColumn; any other container fails the cast.
            get { return ((DayViewColumn)this.CellContainer).ActualInterval; }
        }
        /// <summary>
        /// A slot length used as the alignment grid in RoundInterval, unlike the TimeScale object
        /// used by the timeline view.
        /// </summary>
        public TimeSpan TimeScale { get; set; }
        public bool VisibleTimeSnapMode { get; set; }

        protected override TimeInterval RoundInterval(TimeInterval actualInterval)
        {
            // Aligns the time-of-day span to the TimeScale grid, then re-anchors the result on the
            // original start date.
            actualInterval = DayViewCellsCalculatorHelper.CreateAlignedVisibleTime(actualInterval.ToTimeOfDayInterval(), this.TimeScale, false).ToTimeInterval(actualInterval.Start.Date);
            return actualInterval;
        }
    }
    #endregion
}
