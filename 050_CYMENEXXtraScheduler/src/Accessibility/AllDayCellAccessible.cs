/*
 * Exposes one cell of a day view's all-day area to accessibility clients. The cell is found among
 * the all-day scroll container's cells by matching resource and interval. Its name is the
 * interval's start month and day, with the resource caption in front when there is one. It always
 * reports row 0, and its column is the cell's position in that container. It has no row headers,
 * and its new-appointment command creates all-day appointments.
 */
using System.Collections.Generic;
using CYMENEX.Accessibility;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class AllDayCellAccessible : BaseDayViewCellAccessible {
        public AllDayCellAccessible(DayView view, Resource resource, TimeInterval interval)
            : base(view, resource, interval) {
        }

        /// <summary>
        /// Any null link in the chain, or no cell with the same resource reference and an equal
        /// interval, yields null.
        /// </summary>
        protected override SchedulerViewCellBase GetCell() {
            return DayView?.ViewInfo?.AllDayAreaScrollContainer?.Cells.Find(
                c => c is SchedulerViewCellBase && c.Resource == Resource && c.Interval.Equals(Interval)) as SchedulerViewCellBase;
        }
        protected override string GetName() {
            // A null interval leaves the name null; otherwise a start on 5 March gives "March 05".
            string name = Interval?.Start.ToString("MMMM dd");
            // With a caption "Room A" this becomes "Room A March 05".
            if(Resource?.HasCaption()?? false) 
                name = Resource.Caption + " " + name;
            return name;
        }

        protected override NewAppointmentCommandBase CreateNewAppointmentCommand(InnerSchedulerControl control) {
            return new NewAllDayAppointmentCommand(control);
        }

        protected override int GetRowIndex() {
            // The all-day area is laid out as a single row.
            return 0;
        }

        protected override int GetColumnIndex() {
            return DayView?.ViewInfo?.AllDayAreaScrollContainer.Cells.IndexOf(GetCell())?? -1;
        }

        protected override IEnumerable<BaseAccessible> GetRowHeaders() {
            return new List<BaseAccessible>();
        }
    }
}
