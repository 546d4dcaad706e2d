namespace CYMENEX.XtraScheduler
{
    using CYMENEX.Utils;

    /// <summary>
    /// Defines scheduler control's behavior when magnification gestures are performed on a touch-enabled device
    /// </summary>
    public enum SchedulerZoomGestureBehavior
    {
        /// <summary>
        /// Specifies that magnification gestures will switch the current view
        /// </summary>
        SwitchView,
        /// <summary>
        /// Specifies that magnification gestures will zoom the current view
        /// </summary>
        Zoom
    }

}
