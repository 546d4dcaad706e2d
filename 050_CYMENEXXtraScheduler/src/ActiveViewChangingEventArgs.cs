namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;

    public delegate void ActiveViewChangingEventHandler(object sender, ActiveViewChangingEventArgs e);

    /// <summary>
    /// How the date navigator reacts after the scheduler navigates to a date.
    /// </summary>
    public enum DateNavigationMode
    {
        /// <summary>
        /// Indicates that the DateNavigator will scroll its calendar to selected date(s) after the date navigation.
        /// </summary>
        ScrollCalendar,
        /// <summary>
        /// Indicates that the DateNavigator will move its selection to selected date(s) after the date navigation.
        /// </summary>
        MoveSelection,
    }
}
