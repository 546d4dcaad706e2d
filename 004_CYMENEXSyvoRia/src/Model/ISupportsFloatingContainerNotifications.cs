/*
 * Receives floating-container notifications passed as a FloatingContainerNotificationActions
 * value.
 */
namespace CYMENEX.SyvoRia.Model {
    #region ISupportsFloatingContainerNotifications
    public interface ISupportsFloatingContainerNotifications {
        void Notify(FloatingContainerNotificationActions actions);
    }
    #endregion
}
