/*
 * Splits day-view appointment painting between two painters, one for all-day appointments and one
 * for time-cell appointments. DrawAppointments runs two passes, unselected and then selected. Each
 * pass draws all-day appointments before time-cell ones, so selected appointments are painted
 * last. DrawAppointmentsWithoutScrolling instead splits a given collection by LongerThanADay and
 * hands each part to the matching painter. It lends this painter's SupportHtmlText to both
 * painters only for the length of that call.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using CYMENEX.XtraScheduler.Native;

    using CYMENEX.Utils.Drawing;

    public class DayViewDispatchAppointmentPainter : AppointmentPainter {
        /// <summary>
        /// Both painters are set once in the constructor, and the other members assume they are not
        /// null.
        /// </summary>
        AppointmentPainter timeCellsAppointmentPainter, allDayAppointmentPainter;

        public DayViewDispatchAppointmentPainter(bool isRightToLeft, AppointmentPainter timeCellsAppointmentPainter, AppointmentPainter allDayAppointmentPainter)
            : base(isRightToLeft) {
            // A null painter is passed to Exceptions.ThrowArgumentException before any field is
            // assigned.
            if (timeCellsAppointmentPainter == null)
                Exceptions.ThrowArgumentException("timeCellsAppointmentPainter", timeCellsAppointmentPainter);
            if (allDayAppointmentPainter == null)
                Exceptions.ThrowArgumentException("allDayAppointmentPainter", allDayAppointmentPainter);
            this.timeCellsAppointmentPainter = timeCellsAppointmentPainter;
            this.allDayAppointmentPainter = allDayAppointmentPainter;
            // The DPI scale is copied from the time-cells painter; the all-day painter's scale is
            // not used.
            this.ScaleDPI = TimeCellsAppointmentPainter.ScaleDPI;
        }
        internal AppointmentPainter TimeCellsAppointmentPainter { get { return timeCellsAppointmentPainter; } }
        internal AppointmentPainter AllDayAppointmentPainter { get { return allDayAppointmentPainter; } }
        protected internal override void DrawAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
            // The selected pass runs second, so selected appointments are drawn over unselected
            // ones.
            this.DrawAppointments(cache, viewInfo, ProcessAppointmentType.NotSelected);
            this.DrawAppointments(cache, viewInfo, ProcessAppointmentType.Selected);
        }
        protected internal override void DrawAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ProcessAppointmentType selection) {
            // Within one pass, all-day appointments are drawn before time-cell appointments.
            this.DrawAllDayAppointments(cache, viewInfo, selection);
            this.DrawTimeCellAppointments(cache, viewInfo, selection);
        }
        protected internal virtual void DrawAllDayAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ProcessAppointmentType selection) {
            this.AllDayAppointmentPainter.DrawAppointments(cache, viewInfo, selection);
        }
        protected internal virtual void DrawTimeCellAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ProcessAppointmentType selection) {
            this.TimeCellsAppointmentPainter.DrawAppointments(cache, viewInfo, selection);
        }
        protected internal override void DrawAppointmentsWithoutScrolling(GraphicsCache cache, AppointmentViewInfoCollection viewInfos, ISupportCustomDraw customDrawProvider) {
            // Every info goes into exactly one of the two collections, because each one either is
            // or is not longer than a day.
            AppointmentViewInfoCollection allDayAppointmentInfos = this.FilterAppointments(viewInfos, true);
            AppointmentViewInfoCollection timeCellsAppointmentInfos = this.FilterAppointments(viewInfos, false);
            this.AllDayAppointmentPainter.SupportHtmlText = this.SupportHtmlText;
            this.TimeCellsAppointmentPainter.SupportHtmlText = this.SupportHtmlText;
            // The finally block resets both painters' SupportHtmlText to null even if drawing
            // throws, so the shared painters do not keep the value lent here.
            try {
                this.AllDayAppointmentPainter.DrawAppointmentsWithoutScrolling(cache, allDayAppointmentInfos, customDrawProvider);
                this.TimeCellsAppointmentPainter.DrawAppointmentsWithoutScrolling(cache, timeCellsAppointmentInfos, customDrawProvider);
            }
            finally {
                this.AllDayAppointmentPainter.SupportHtmlText = null;
                this.TimeCellsAppointmentPainter.SupportHtmlText = null;
            }
        }
        /// <summary>
        /// Builds a new collection in input order and leaves the input untouched. For example,
        /// infos [A long, B short, C long] give [A, C] when allDay is true and [B] when it is
        /// false; an empty input gives an empty result.
        /// </summary>
        protected internal virtual AppointmentViewInfoCollection FilterAppointments(AppointmentViewInfoCollection viewInfos, bool allDay) {
            AppointmentViewInfoCollection result = new AppointmentViewInfoCollection();
            int count = viewInfos.Count;
            for (int i = 0; i < count; i++) {
                AppointmentViewInfo info = viewInfos[i];
                if (info.LongerThanADay == allDay)
                    result.Add(info);
            }
            return result;
        }
    }
}
