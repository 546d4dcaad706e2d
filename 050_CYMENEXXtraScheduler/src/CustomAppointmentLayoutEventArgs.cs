/*
 * Carries the view info and layout data for one appointment into a custom layout event; the cell
 * container bounds are computed on each read from the container layout info rather than stored.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler {
    public class CustomAppointmentLayoutEventArgs : EventArgs {
        internal CustomAppointmentLayoutEventArgs(AppointmentViewInfo appointmentViewInfo, AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
            AppointmentViewInfo = appointmentViewInfo;
            AppointmentLayoutInfo = appointmentLayoutInfo;
            CellContainerLayoutInfo = cellContainerLayoutInfo;
            // Always true as set here, and the property has no setter, so it cannot be cleared
            // after construction.
            ShouldRecalculateLayout = true;
        }
        public AppointmentViewInfo AppointmentViewInfo { get; }
        public Rectangle CellContainerBounds { get { return CellContainerLayoutInfo.GetCellContainerBounds(); } }
        internal bool ShouldRecalculateLayout { get; }
        internal CellContainerLayoutInfo CellContainerLayoutInfo { get; }
        internal AppointmentLayoutInfo AppointmentLayoutInfo { get; }
    }
}
