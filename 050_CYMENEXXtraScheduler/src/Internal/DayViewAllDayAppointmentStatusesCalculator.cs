/*
 * Builds status-line markers for all-day appointments in each day-view column. For every column it
 * keeps the appointment view infos whose resource ids include the column's resource. It intersects
 * each appointment's interval with the column's visible interval and derives the marker bounds
 * from the column's status-line rectangle and that intersection. Markers are produced only when
 * the view is null or its status display type is StatusLine; otherwise the result is empty.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Internal {
    #region  DayViewAllDayAppointmentStatusesCalculator
    public class DayViewAllDayAppointmentStatusesCalculator {
        public DayViewAllDayAppointmentStatusesCalculator(DayViewInfo viewInfo) {
            ViewInfo = viewInfo;
        }
        DayViewInfo ViewInfo { get; }
        public AppointmentStatusViewInfoCollection CreateAllDayAppointmentStatuses(AppointmentViewInfoCollection aptViewInfos, SchedulerViewCellContainerCollection cellConteiners) {
            AppointmentStatusViewInfoCollection allDayStatuses = new AppointmentStatusViewInfoCollection();
            if (ViewInfo.View == null || ViewInfo.View.StatusDisplayType == SchedulerViewStatusDisplayType.StatusLine) {
                for (int i = 0; i < cellConteiners.Count; i++)
                    allDayStatuses.AddRange(CreateLongAppointmentStatuses(aptViewInfos, (DayViewColumn)cellConteiners[i]));
            }
            return allDayStatuses;
        }
        AppointmentStatusViewInfoCollection CreateLongAppointmentStatuses(AppointmentViewInfoCollection aptViewInfos, DayViewColumn column) {
            AppointmentStatusViewInfoCollection allDayStatuses = new AppointmentStatusViewInfoCollection();
            for (int i = 0; i < aptViewInfos.Count; i++) {
                AppointmentViewInfo aptViewInfo = aptViewInfos[i];
                // Skips view infos that have no appointment or do not belong to this column's
                // resource.
                if (aptViewInfo.Appointment == null || !Internal.Implementations.ResourceBase.InternalMatchIdToResourceIdCollection(aptViewInfo.Appointment.ResourceIds, column.Resource.Id))
                    continue;
                AppointmentStatusViewInfo viewInfo = CreateAllDayAppointmentStatusViewInfo(aptViewInfo, column);
                if (viewInfo != null)
                    allDayStatuses.Add(viewInfo);
            }
            return allDayStatuses;
        }
        AppointmentStatusViewInfo CreateAllDayAppointmentStatusViewInfo(AppointmentViewInfo appointmentViewInfo, DayViewColumn column) {
            TimeInterval interval = TimeInterval.Intersect(column.VisibleInterval, appointmentViewInfo.AppointmentInterval);
            // An appointment that does not overlap the column's visible interval produces no
            // marker; the caller drops the null.
            if (interval.Duration == TimeSpan.Zero)
                return null;
            AppointmentStatusViewInfo viewInfo = new AppointmentStatusViewInfo(appointmentViewInfo.Status, appointmentViewInfo.Appearance.BorderColor);
            viewInfo.HasLeftBorder = false;
            viewInfo.HasTopBorder = false;
            // The top and bottom borders appear only where the appointment starts or ends inside
            // the column's visible interval, so a clipped end stays open.
            viewInfo.HasTopBorder = appointmentViewInfo.AppointmentInterval.Start >= column.VisibleInterval.Start ? true : false;
            viewInfo.HasBottomBorder = appointmentViewInfo.AppointmentInterval.End <= column.VisibleInterval.End ? true : false;

            Rectangle statusBounds = AppointmentTimeScaleHelper.ScaleRectangleVertically(column.StatusLineBounds, column.VisibleInterval, interval);
            // Shrinks the marker by 1 pixel on the left and on the right, 2 pixels in width in
            // all.
            statusBounds.Inflate(-1, 0);
            viewInfo.Bounds = statusBounds;
            return viewInfo;
        }
    }
    #endregion
}
