/*
 * Exposes one time-slot cell of a day view to accessibility clients. A cell container is picked by
 * resource and calendar date and treated as a column; the cell with an equal interval inside it is
 * the row. Row headers are the time ruler children at the same row index. The cell is reported as
 * not selected while the all-day area is shown and the selection spans whole days. It also serves
 * the scroll-item pattern by moving the view's top row to its start time.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class DayViewTimeCellAccessible : BaseDayViewCellAccessible, IScrollItemProvider {

        public DayViewTimeCellAccessible(DayView view, Resource resource, TimeInterval interval) : base(view, resource, interval) { }
            
        protected override SchedulerViewCellBase GetCell() {
            SchedulerViewCellContainer cellContainer = GetCellContainer();
            return cellContainer != null ? cellContainer.Cells.Find(c => c.Interval.Equals(Interval)) as SchedulerViewCellBase : null;
        }

        SchedulerViewCellContainer GetCellContainer() {
            // Compares dates only, so a 09:30 slot on a given day finds that resource's container
            // for the same day.
            return DayView?.ViewInfo?.CellContainers.Find(c => c.Resource == Resource && c.Interval.Start.Date == Interval?.Start.Date);
        }

        protected override bool Selected {
            get {
                // A whole-day selection is not reported on time cells when the all-day area is
                // visible.
                return base.Selected && !(DayView.ShowAllDayArea && DateTimeHelper.IsIntervalWholeDays(View.Control.Selection.Interval));
            }
        }

        protected override string GetName() {
            // Twelve-hour format with AM/PM marker, e.g. "09:30 AM".
            return Interval?.Start.ToString("hh:mm tt");
        }

        protected override int GetRowIndex() {
            SchedulerViewCellContainer cellContainer = GetCellContainer();
            // With no matching container there is no row.
            if(cellContainer == null)
                return -1;
            return cellContainer.Cells.IndexOf(c => c.Interval.Equals(Interval));
        }

        protected override int GetColumnIndex() {
            return DayView?.ViewInfo?.CellContainers.IndexOf(GetCellContainer())?? -1;
        }

        protected override IEnumerable<BaseAccessible> GetRowHeaders() {
            var result = new List<BaseAccessible>();
            if(Interval != null) {
                IEnumerable<BaseAccessible> timeRulerAccessibles = ViewAccessible?.FindAllAccessible(a => a is TimeRulerAccessible, false);
                if(timeRulerAccessibles != null) {
                    int rowIndex = GetRowIndex();
                    if(rowIndex >= 0) {
                        foreach(BaseAccessible timeRulerAccessible in timeRulerAccessibles) {
                            // Skips rulers with too few children; a row index of 3 takes the
                            // fourth child of each ruler.
                            if(rowIndex < timeRulerAccessible.ChildCount) {
                                result.Add(timeRulerAccessible.Children[rowIndex]);
                            }
                        }
                    }
                }
            }
            return result;
        }

        protected override object GetPatternProvider(AutomationPattern pattern) {
            // This object itself answers the scroll-item pattern; any other pattern goes to the
            // base.
            if(pattern == ScrollItemPattern.Pattern)
                return this;
            return base.GetPatternProvider(pattern);
        }

        void IScrollItemProvider.ScrollIntoView() {
            if(View is DayView) {
                ((DayView)View).TopRowTime = Interval.Start.TimeOfDay;
                Scheduler.UpdateDateTimeScrollBarValue();
            }
        }
    }
}
