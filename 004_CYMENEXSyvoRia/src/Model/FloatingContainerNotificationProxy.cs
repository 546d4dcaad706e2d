/*
 * Forwards floating-container notifications to an optional target and inherits everything else
 * from InvalidateProxy; with no target set, Notify does nothing.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FloatingContainerNotificationProxy : CYMENEX.Office.Drawing.InvalidateProxy, ISupportsFloatingContainerNotifications {
		#region ISupportsFloatingContainerNotifications Members
		public ISupportsFloatingContainerNotifications FloatingContainerTarget { get; set; }
		public void Notify(FloatingContainerNotificationActions actions) {
			if (FloatingContainerTarget != null)
				FloatingContainerTarget.Notify(actions);
		}
		#endregion
	}
}
