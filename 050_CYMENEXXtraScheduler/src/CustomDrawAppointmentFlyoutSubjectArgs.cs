/*
 * Handler signature for events carrying CustomDrawAppointmentFlyoutSubjectEventArgs and a sender.
 */
namespace CYMENEX.XtraScheduler
{
    using CYMENEX.Utils;

    public delegate void CustomDrawAppointmentFlyoutSubjectEventHandler(object sender, CustomDrawAppointmentFlyoutSubjectEventArgs e);
}
