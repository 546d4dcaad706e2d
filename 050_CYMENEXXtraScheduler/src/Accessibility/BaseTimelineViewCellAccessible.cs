/*
 * Names timeline view cells for accessibility from their time interval and links each cell to the
 * time scale headers that cover it. Subclasses supply the cell lookup and the row and column
 * indexes.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraScheduler.Accessibility {
    using System.Windows.Forms;

    public abstract class BaseTimelineViewCellAccessible : BaseTimeCellAccessible {
        public BaseTimelineViewCellAccessible(TimelineView view, Resource resource, TimeInterval interval) : base(view, resource, interval) { }

        public TimelineView TimelineView { get { return (TimelineView)View; } }
        protected TimelineViewInfo ViewInfo { get { return TimelineView?.ViewInfo; } }
        /// <summary>
        /// The format depends on the interval length: under a day gives the clock time, 28 to under
        /// 365 days gives month and year, and a year or more gives the year. Anything from one day
        /// up to 28 days, such as a 7-day cell, gives month and day.
        /// </summary>
        protected override string GetName() {
            if(Interval == null)
                return null;
            if(Interval.Duration < TimeSpan.FromDays(1))
                return Interval.Start.ToString("hh:mm tt");
            if(Interval.Duration >= TimeSpan.FromDays(28) && Interval.Duration < TimeSpan.FromDays(365))
                return Interval.Start.ToString("MMMM yyyy");
            if(Interval.Duration >= TimeSpan.FromDays(365))
                return Interval.Start.ToString("yyyy");
            else
                return Interval.Start.ToString("MMMM dd");
        }

        protected override IEnumerable<BaseAccessible> GetColumnHeaders() {
            // A header counts only if its own interval contains this cell's whole interval; a
            // header with a null interval never matches.
            return ViewAccessible?.FindAllAccessible(a => a is TimeScaleHeaderAccessible && (((TimeScaleHeaderAccessible)a).Interval?.Contains(Interval) ?? false), false);
        }
    }
}
