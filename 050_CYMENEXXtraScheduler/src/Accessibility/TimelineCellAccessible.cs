/*
 * Accessible object for a cell in a resource's timeline. The resource selects the row, which is
 * its timeline container, and the interval selects the column, which is the cell inside that
 * container. The header of the same resource acts as the row header.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Collections.Generic;

namespace CYMENEX.XtraScheduler.Accessibility {
    using System.Windows.Forms;

    public class TimelineCellAccessible : BaseTimelineViewCellAccessible {
        public TimelineCellAccessible(TimelineView view, Resource resource, TimeInterval interval) : base(view, resource, interval) { }
        #region abstract implements
        protected override SchedulerViewCellBase GetCell() {
            return GetTimeline()?.Cells.Find(c => c.Interval.Equals(Interval)) as SchedulerViewCellBase;
        }
        /// <summary>
        /// The container is matched to this cell's resource with ==. The method returns null when
        /// there is no view info or no container matches.
        /// </summary>
        private SchedulerViewCellContainer GetTimeline() {
            return ViewInfo?.Timelines.Find(t => t.Resource == Resource);
        }

        protected override int GetRowIndex() {
            return ViewInfo?.Timelines.IndexOf(GetTimeline()) ?? -1;
        }

        protected override int GetColumnIndex() {
            var timeline = GetTimeline();
            // Without a timeline for this resource there is no column to report, so the index is
            // -1.
            if(timeline == null)
                return -1;
            return timeline.Cells.IndexOf((ITimeCell)GetCell());
        }

        protected override IEnumerable<BaseAccessible> GetRowHeaders() {
            // The search first finds the resource header panel and then, inside it, the header of
            // this same resource. The list is empty when either one is not found.
            var header = ViewAccessible?.FindAccessible(a => a is ResourceHeaderPanelAccessible)?.FindAccessible(a => a is ResourceHeaderAccessible && ((ResourceHeaderAccessible)a).Resource == Resource);
            if(header != null)
                return new List<BaseAccessible>() { header };
            return new List<BaseAccessible>();
        }
        #endregion
    }
}
