/*
 * Works out which interval-and-resource cells and time intervals a scheduler view lays
 * appointments into, and cuts an appointment's interval into the view slots it covers. The
 * abstract base builds its cells from the preliminary layout's cell containers and walks the view
 * in steps of a size each subclass chooses. The day view variant adds the all-day area, sends
 * appointments longer than a day there, and clips the day columns to the visible time of day.
 * VisibleAppointmentsCache, keyed by interval objects, is shared state: GetIntervalResourcesToFill
 * lists the missing keys, PutIntervalResourcesToCache adds them, and CleanUp clears the cache once
 * it holds keys the view no longer shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Internal
{
    public abstract class IntervalLayoutContextBase : LayoutContextBase
    {
        protected IntervalLayoutContextBase(SchedulerViewBase view)
            : base(view)
        {
        }

        protected override IEnumerable<IntervalObject> GetViewBasedIntervalResources()
        {
            foreach (var cellContainer in ViewInfo.PreliminaryLayoutResult.CellContainers)
            {
                // A container with a resource category yields a category cell, and any other
                // container yields a per-resource cell, so each container produces exactly one
                // interval object.
                if(cellContainer.ResourceCategory != null)
                {
                    yield return new IntervalCategory(cellContainer.Interval, cellContainer.ResourceCategory);
                }
                else
                {
                    yield return new IntervalResource(cellContainer.Interval, cellContainer.Resource);
                }
            }
        }

        protected override IEnumerable<TimeIntervalWrapper> GetViewBasedIntervals()
        {
            // The set drops containers that share an interval, as judged by TimeIntervalWrapper
            // equality, so each interval is reported once even when several resources show it.
            var intervals = new HashSet<TimeIntervalWrapper>();
            foreach (var cellContainer in ViewInfo.PreliminaryLayoutResult.CellContainers)
            {
                intervals.Add(new TimeIntervalWrapper(cellContainer.Interval));
            }
            foreach (var tiw in intervals)
            {
                yield return tiw;
            }
        }

        protected abstract TimeInterval CalculateStepInterval(TimeInterval viewInterval);

        protected override IEnumerable<TimeInterval> SnapAppointmentIntervalToViewBasedBounds(TimeInterval interval)
        {
            var viewInterval = GetViewActualVisibleTime();
            // An appointment entirely outside the visible time yields nothing, so no step is built
            // for it.
            if(!interval.IntersectsWithExcludingBoundsEx(viewInterval))
            {
                yield break;
            }
            var step = CalculateStepInterval(viewInterval);
            // Each step that overlaps both the appointment and the view is yielded. The walk stops
            // early once a step reaches the appointment's end, and otherwise stops when the next
            // step would run past the view's end.
            while(step.End <= viewInterval.End)
            {
                if(step.IntersectsWithExcludingBoundsEx(interval) && step.IntersectsWithExcludingBoundsEx(viewInterval))
                {
                    // The step instance is moved forward in place on each pass, so a clone is
                    // yielded rather than the shared object.
                    yield return step.Clone(false);
                }
                if(interval.End <= step.End)
                {
                    yield break;
                }
                step.Start = step.Start.Add(step.Duration);
            }
        }
    }

    public class DayViewLayoutContext : LayoutContextBase
    {
        public DayViewLayoutContext(DayView view)
            : base(view)
        {
            DayView = view;
        }

        public DayView DayView { get; private set; }

        /// <summary>
        /// The all-day area is used only when the view shows it and does not force all appointments
        /// into the time cells.
        /// </summary>
        protected bool IsAllDayAreaAvailable { get { return !DayView.ShowAllAppointmentsAtTimeCells && DayView.ShowAllDayArea; } }

        public override void CleanUp()
        {
            // Without the all-day area the base cleanup applies unchanged.
            if(!IsAllDayAreaAvailable)
            {
                base.CleanUp();
                return;
            }
            var viewIntervalResources = GetViewBasedIntervalResources();
            // The cache is kept when every key is still among the view's current cells. The
            // resource sequence is lazy, so Contains enumerates it again for each cache entry.
            if(VisibleAppointmentsCache.Where(cacheEntry => !viewIntervalResources.Contains(cacheEntry.Key)).Select(cacheEntry => cacheEntry.Key).ToList().Count == 0)
            {
                return;
            }
            // Stale keys found: the cache is cleared without its occurrence cache, and storage
            // appointments are synchronized again.
            ClearCore(false);
            DataHelper.SynchronizeStorageAppointments();
        }

        public override void SortAppointmentCollection(IntervalResource ir)
        {
            base.SortAppointmentCollection(ir);
        }

        protected override void ClearCore(bool clearOccurrenceCache)
        {
            base.ClearCore(clearOccurrenceCache);
        }

        protected override List<IntervalObject> GetIntervalResourcesToFill()
        {
            return GetViewBasedIntervalResources().Where(ir => !VisibleAppointmentsCache.ContainsKey(ir)).ToList();
        }

        protected override void PutIntervalResourcesToCache(List<IntervalObject> intervalObject)
        {
            foreach(var ir in intervalObject)
            {
                // GetOrAdd keeps any container already cached for the key, although a new
                // container is still constructed on each call.
                VisibleAppointmentsCache.GetOrAdd(ir, new AsyncAppointmentsContainer(ir));
            }
        }

        protected override IEnumerable<IntervalObject> GetViewBasedIntervalResources()
        {
            // All-day cells are yielded before the time-column cells.
            if(IsAllDayAreaAvailable)
            {
                var ac = DayView.ViewInfo.PreliminaryLayoutResult.AllDayAreaScrollContainer;
                foreach(var intervalResource in ac.IntervalResources)
                {
                    yield return intervalResource;
                }
            }
            foreach(DayViewColumn column in DayView.ViewInfo.PreliminaryLayoutResult.CellContainers)
            {
                foreach(var intervalResource in column.IntervalResources)
                {
                    yield return intervalResource;
                }
            }
        }

        protected override IEnumerable<TimeIntervalWrapper> GetViewBasedIntervals()
        {
            if(IsAllDayAreaAvailable)
            {
                var ac = DayView.ViewInfo.PreliminaryLayoutResult.AllDayAreaScrollContainer;
                yield return new TimeIntervalWrapper(ac.Interval);
            }
            foreach(var ti in DayView.ViewInfo.VisibleIntervals)
            {
                yield return new TimeIntervalWrapper(ti);
            }
        }

        protected override IEnumerable<TimeInterval> SnapAppointmentIntervalToViewBasedBounds(TimeInterval interval)
        {
            if(IsAllDayAreaAvailable && interval.LongerThanADay)
            {
                // Appointments longer than a day snap to the whole all-day interval. If they miss
                // that interval, null is returned instead of an empty sequence, so callers receive
                // null here.
                if(!DayView.ViewInfo.AllDayAreaScrollContainer.Interval.IntersectsWithExcludingBoundsEx(interval))
                {
                    return null;
                }
                return new TimeInterval[] {
                    DayView.ViewInfo.AllDayAreaScrollContainer.Interval.Clone(true)
                };
            }
            // When the visible time of day spans more than one day, snapping follows the actual
            // columns instead of daily steps.
            if(DayView.ActualVisibleTime.Duration.TotalDays > 1)
            {
                return SnapAppointmentIntervalToProlongedView(interval);
            }
            return SnapAppointmentIntervalToNormalView(interval);
        }

        protected override List<AsyncAppointmentsContainer> GetViewBasedIntervalResourcesFromAppointment(Appointment apt, TimeInterval interval, IEnumerable<AsyncAppointmentsContainer> appointmentContainers)
        {
            // Long appointments are matched only against all-day containers when that area exists.
            // All others are matched only against time-cell containers.
            if(IsAllDayAreaAvailable && apt.LongerThanADay)
            {
                return base.GetViewBasedIntervalResourcesFromAppointment(apt, interval, appointmentContainers.Where(x => x.Interval.AllDay));
            }
            return base.GetViewBasedIntervalResourcesFromAppointment(apt, interval, appointmentContainers.Where(x => !x.Interval.AllDay));
        }

        protected override TimeInterval GetViewActualVisibleTime()
        {
            var interval = DayView.GetVisibleIntervals().Interval;
            var visibleTime = DayView.ActualVisibleTime;
            // A zero-length visible time leaves the visible intervals unclipped.
            if(visibleTime.Duration == TimeSpan.Zero)
            {
                return interval;
            }
            // Example: visible intervals from Jan 1 00:00 to Jan 3 00:00 with visible time 08:00
            // to 18:00 give end = 18:00 minus one day = -6h. The start is Jan 1 08:00 and the end
            // is Jan 3 00:00 - 6h = Jan 2 18:00.
            var end = visibleTime.End - TimeSpan.FromDays(1);

            var start = interval.Start.Date.Add(visibleTime.Start);
            var endInterval = interval.End.Add(end);
            return new TimeInterval(start, endInterval);
        }

        IEnumerable<TimeInterval> SnapAppointmentIntervalToNormalView(TimeInterval interval)
        {
            var viewInterval = GetViewActualVisibleTime();
            if(!interval.IntersectsWithExcludingBoundsEx(viewInterval))
            {
                yield break;
            }
            DateTime viewStart;
            // The first step starts at the visible start on the appointment's own day if the
            // appointment begins at or after that time of day. Otherwise it starts on the previous
            // day's morning, but never before the morning of the view's first day.
            if(interval.Start.TimeOfDay >= DayView.ActualVisibleTime.Start)
            {
                viewStart = interval.Start.Date.Add(DayView.ActualVisibleTime.Start);
            }
            else
            {
                var tomorrowMorning = DayView.VisibleStart.Add(DayView.ActualVisibleTime.Start);
                // Example: with a visible start of 08:00 and an appointment starting Jan 2 02:00,
                // prevDayMorning is Jan 1 08:00. It is compared with VisibleStart + 08:00 and the
                // later one is taken.
                var prevDayMorning = interval.Start.Date.AddDays(-1).Add(DayView.ActualVisibleTime.Start);
                if(tomorrowMorning > prevDayMorning)
                {
                    viewStart = tomorrowMorning;
                }
                else
                {
                    viewStart = prevDayMorning;
                }
            }
            // Each step spans one day's visible window, for example 08:00 to 18:00, and is then
            // moved forward one day at a time.
            TimeInterval step = new TimeInterval(viewStart, viewStart.Add(DayView.ActualVisibleTime.Duration));
            while(step.End <= viewInterval.End)
            {
                if(step.IntersectsWithExcludingBoundsEx(interval) && step.IntersectsWithExcludingBoundsEx(viewInterval))
                {
                    yield return step.Clone(false);
                }
                if(interval.End <= step.End)
                {
                    yield break;
                }
                step.Start = step.Start.AddDays(1);
            }
        }

        IEnumerable<TimeInterval> SnapAppointmentIntervalToProlongedView(TimeInterval interval)
        {
            foreach(DayViewColumn column in DayView.ViewInfo.PreliminaryLayoutResult.CellContainers)
            {
                // Every column whose actual interval overlaps the appointment is yielded, in
                // column order.
                if(column.ActualInterval.IntersectsWithExcludingBoundsEx(interval))
                {
                    yield return column.ActualInterval;
                }
            }
        }

        protected override AppointmentBaseCollection FilterAppointments(AppointmentBaseCollection appointments, IntervalObject intervalObject)
        {
            var filteredAppointments = base.FilterAppointments(appointments, intervalObject);
            var result = new AppointmentBaseCollection(DXCollectionUniquenessProviderType.None);
            var view = (DayView)ViewInfo.View;
            // All-day cells keep only appointments longer than a day. Time cells keep every
            // appointment when there is no all-day area, and otherwise only the shorter ones, so
            // each long appointment lands in exactly one area.
            if(intervalObject.Interval.AllDay)
            {
                foreach(Appointment apt in filteredAppointments)
                {
                    if(apt.LongerThanADay)
                    {
                        result.Add(apt);
                    }
                }
            }
            else
            {
                foreach(Appointment apt in filteredAppointments)
                {
                    if(!IsAllDayAreaAvailable || !apt.LongerThanADay)
                    {
                        result.Add(apt);
                    }
                }
            }
            return result;
        }
    }
}
