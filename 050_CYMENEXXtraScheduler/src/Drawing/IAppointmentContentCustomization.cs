/*
 * Declares three events through which the images, view info and display text of appointments can
 * be customized.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public interface IAppointmentContentCustomization {
        event AppointmentImagesEventHandler InitAppointmentImages;
        event AppointmentViewInfoCustomizingEventHandler AppointmentViewInfoCustomizing;
        event AppointmentDisplayTextEventHandler InitAppointmentDisplayText;
    }
}
