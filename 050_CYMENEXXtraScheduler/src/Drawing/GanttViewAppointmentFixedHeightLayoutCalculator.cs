/*
 * Same steps as the auto-height Gantt calculator, built on the timeline fixed-height calculator
 * instead. Before the base layout, the mouse position in client coordinates is handed to the
 * active visual state calculator, but only when it is a dependency-creating operation. After the
 * final layout pass, the dependency layout is queued on the Gantt view's thread manager to run
 * once the running threads finish. Appointment view infos are timeline ones.
 */
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Drawing {
    public class GanttViewAppointmentFixedHeightLayoutCalculator : TimelineViewAppointmentFixedHeightLayoutCalculator {
        public GanttViewAppointmentFixedHeightLayoutCalculator(GanttViewInfo viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter) :
            base(viewInfo, contentCalculator, cache, painter) {
        }
        public override void CalculateLayout(AppointmentsLayoutResult result, LayoutContextBase layoutContext, AppointmentBaseCollection editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
            SchedulerControl control = ((SchedulerViewInfoBase)ViewInfo).View.Control;
            // The "as" cast leaves this null for any other calculator type, so then no position is
            // stored.
            AppointmentDependencyCreatingOperation appointmentVisualStateCalculator = control.InnerControl.AppointmentVisualStateCalculator as AppointmentDependencyCreatingOperation;
            if (appointmentVisualStateCalculator != null)
                appointmentVisualStateCalculator.ThreadSafeMousePosition = control.PointToClient(Control.MousePosition);
            base.CalculateLayout(result, layoutContext, editedAppointments, cellsInfos);
        }
        protected override void AfterFinalLayoutCalculation(VisuallyContinuousCellsInfoCollection cellsInfos, AppointmentsLayoutResult layoutResult) {
            // The base pass comes first so dependencies are scheduled against the finished
            // appointment layout.
            base.AfterFinalLayoutCalculation(cellsInfos, layoutResult);
            GanttViewInfo gViewInfo = ViewInfo as GanttViewInfo;
            if (gViewInfo != null)
                gViewInfo.View.ThreadManager.WhenAllRunningThreadsFinish(() => gViewInfo.ExecuteDependenciesLayoutCalculator());
        }
        protected override AppointmentViewInfo CreateAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneHelper) {
            return new TimeLineAppointmentViewInfo(appointment, timeZoneHelper);
        }
    }
}
