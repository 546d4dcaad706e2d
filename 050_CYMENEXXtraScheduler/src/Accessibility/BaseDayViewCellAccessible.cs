/*
 * Shared base for day-view cell accessibles. It views the generic view as a DayView and builds a
 * cell's column headers from the view's accessible tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Accessibility {
    public abstract class BaseDayViewCellAccessible : BaseTimeCellAccessible {
        public BaseDayViewCellAccessible(DayView view, Resource resource, TimeInterval interval) : base(view, resource, interval) { }

        /// <summary>
        /// Explicit cast, so a view that is not a DayView throws InvalidCastException here.
        /// </summary>
        protected DayView DayView {
            get {
                return (DayView)View;
            }
        }

        protected override IEnumerable<BaseAccessible> GetColumnHeaders() {
            var result = new List<BaseAccessible>();
            // A cell with no interval gets an empty header list.
            if(Interval != null) {
                // Searches only inside the first day header panel found, taking the first header
                // whose interval contains this cell's interval and whose resource is this cell's
                // resource.
                BaseAccessible columnHeaderAccessible = ViewAccessible?.FindAccessible(a => a is DayHeaderPanelAccessible)?.FindAccessible(a => a is DayHeaderAccessible && (a as DayHeaderAccessible).Interval.Contains(Interval) && (a as DayHeaderAccessible).Resource == Resource);
                // The matching resource header is returned among the column headers as well, after
                // the day header.
                BaseAccessible rowHeaderAccessible = ViewAccessible?.FindAccessible(a => a is ResourceHeaderPanelAccessible)?.FindAccessible(a => a is ResourceHeaderAccessible && (a as ResourceHeaderAccessible).Interval.Contains(Interval) && (a as ResourceHeaderAccessible).Resource == Resource);
                if(columnHeaderAccessible != null)
                    result.Add(columnHeaderAccessible);
                if(rowHeaderAccessible != null)
                    result.Add(rowHeaderAccessible);
                return result;
            }
            return result;
        }
    }
}
