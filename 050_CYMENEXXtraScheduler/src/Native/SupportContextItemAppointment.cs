/*
 * Binds one appointment's view info to the scheduler's appointment context buttons and their
 * options, and supplies the rectangles used to activate, place and draw them.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native
{
    public class SupportContextItemAppointment : SupportContextItemObject
    {
        private readonly AppointmentViewInfo appointmentViewInfo;

        public SupportContextItemAppointment(SchedulerControl scheduler, AppointmentViewInfo appointmentViewInfo) :
            base(scheduler)
        {
            // The constructor also stores this object on the view info, which is where
            // ContextButtonsMouseHandler finds it during hover.
            this.appointmentViewInfo = appointmentViewInfo;
            ((ISchedulerSupportContextItems) this.appointmentViewInfo).SupportContextItemObject = this;
        }

        protected override ObjectInfoArgs ObjectInfo => appointmentViewInfo;

        protected override ContextItemCollection ContextItems => Scheduler.AppointmentContextButtons;

        protected override SchedulerContextItemCollectionOptions Options =>
            Scheduler.OptionsAppointmentContextButtons;

        /// <summary>
        /// The buttons activate within the inner bounds, while display and draw use the full visual
        /// bounds.
        /// </summary>
        protected override Rectangle ActivationBounds => appointmentViewInfo.GetVisualInnerBounds();

        protected override Rectangle DisplayBounds
        {
            get
            {
                Rectangle rectangle = appointmentViewInfo.GetVisualBounds();
                SchedulerViewCellContainer container = appointmentViewInfo.ScrollContainer;
                // With KeepInView, the display area is clipped to the scroll container's visible
                // region, so buttons stay on screen for a partly scrolled-out appointment.
                if (container != null && Options.KeepInView) rectangle.Intersect(container.ClipBounds);
                return rectangle;
            }
        }

        /// <summary>
        /// Drawing is never clipped, unlike DisplayBounds.
        /// </summary>
        protected override Rectangle DrawBounds => appointmentViewInfo.GetVisualBounds();
    }
}
