namespace CYMENEX.Dialogs.Core.View.Behaviors.Old
{
    /// <summary>
    /// Internal copy of the public PreparedState with the same three members, used by the behaviors
    /// in this namespace.
    /// </summary>
    internal enum PreparedState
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
