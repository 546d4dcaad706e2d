/*
 * Accessible object for a cell of the timeline's selection bar. The bar is one row with no
 * resource, so its cells have no row headers and no default action, and are never focusable or
 * focused.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraScheduler.Accessibility {
    using System.Windows.Forms;

    public class SelectionBarCellAccessible : BaseTimelineViewCellAccessible {
        public SelectionBarCellAccessible(TimelineView view, TimeInterval interval) : base(view, null, interval) { }
        #region abstract implements
        protected override SchedulerViewCellBase GetCell() {
            return ViewInfo?.SelectionBar?.Cells.Find(c => c.Interval.Equals(Interval)) as SchedulerViewCellBase;
        }

        /// <summary>
        /// The cell counts as selected while the scheduler's selection interval contains its
        /// interval, for example a cell inside a selected three-day range.
        /// </summary>
        protected override bool Selected { get { return View?.Control.Selection != null && View.Control.Selection.Interval.Contains(Interval); } }

        protected override bool Focused { get { return false; } }

        protected override AccessibleStates GetState() {
            return base.GetState() & ~AccessibleStates.Focusable;
        }

        protected override int GetRowIndex() {
            return 0;
        }

        protected override int GetColumnIndex() {
            // The column index is the cell's position among the selection bar cells, or -1 when
            // the view info or the bar is missing.
            return ViewInfo?.SelectionBar?.Cells.IndexOf((ITimeCell)GetCell()) ?? -1;
        }

        protected override IEnumerable<BaseAccessible> GetRowHeaders() {
            return new List<BaseAccessible>();
        }

        protected override string GetDefaultAction() {
            return null;
        }

        protected override void DoDefaultAction() { }

        /// <summary>
        /// This cell has no resource, so the resource comes from the scheduler's current selection.
        /// </summary>
        protected override Resource GetResourceForSelection() {
            return Scheduler.Selection.Resource;
        }

        #endregion
    }
}
