/*
 * Lays out Gantt-view appointments by extending the timeline auto-height calculator with two hooks
 * around the base work. Before the base layout runs, it hands the current mouse position, in the
 * control's client coordinates, to the active visual state calculator if that calculator is a
 * dependency-creating operation. After the final layout pass, it queues the Gantt view's
 * dependency layout to run once the view's running threads finish. Appointment view infos are
 * created as timeline ones.
 */
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    public class GanttViewAppointmentAutoHeightLayoutCalculator : TimelineViewAppointmentAutoHeightLayoutCalculator {
        public GanttViewAppointmentAutoHeightLayoutCalculator(GanttViewInfo viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter) :
            base(viewInfo, contentCalculator, cache, painter) {
        }
        public override void CalculateLayout(AppointmentsLayoutResult result, LayoutContextBase layoutContext, AppointmentBaseCollection editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
            SchedulerControl control = ((SchedulerViewInfoBase)ViewInfo).View.Control;
            AppointmentDependencyCreatingOperation appointmentVisualStateCalculator = control.InnerControl.AppointmentVisualStateCalculator as AppointmentDependencyCreatingOperation;
            // The position is stored before the base call, so it is already set when the base
            // layout runs; any other calculator type is left untouched.
            if (appointmentVisualStateCalculator != null)
                appointmentVisualStateCalculator.ThreadSafeMousePosition = control.PointToClient(Control.MousePosition);
            base.CalculateLayout(result, layoutContext, editedAppointments, cellsInfos);
        }
        protected override void AfterFinalLayoutCalculation(VisuallyContinuousCellsInfoCollection cellsInfos, AppointmentsLayoutResult layoutResult) {
            // The base pass runs first, so dependencies are queued only after the appointment
            // layout is final.
            base.AfterFinalLayoutCalculation(cellsInfos, layoutResult);
            GanttViewInfo gViewInfo = ViewInfo as GanttViewInfo;
            // A view info that is not a GanttViewInfo gets no dependency layout.
            if (gViewInfo != null)
                gViewInfo.View.ThreadManager.WhenAllRunningThreadsFinish(() => gViewInfo.ExecuteDependenciesLayoutCalculator());
        }
        protected override AppointmentViewInfo CreateAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneHelper) {
            return new TimeLineAppointmentViewInfo(appointment, timeZoneHelper);
        }
    }
}
