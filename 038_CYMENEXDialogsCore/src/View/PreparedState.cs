namespace CYMENEX.Dialogs.Core.View
{
    /// <summary>
    /// Tells a view whether it can be shown at once, must wait for preparation, or must prepare and
    /// then navigate.
    /// </summary>
    public enum PreparedState
    {
        /// <summary>
        /// View ready to go. No preparation required.
        /// </summary>
        Prepared,

        /// <summary>
        /// Go to prepared state... Simply wait for preparation.
        /// </summary>
        Unprepared,

        /// <summary>
        /// Go to prepare state and Navigate to path.
        /// </summary>
        NeedNavigate
    }
}
