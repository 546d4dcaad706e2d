/*
 * Four table types pairing incoming or outgoing with start or finish, valued 0 to 3.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum DependencyTableType
    {
        IncomingInStart,
        IncomingInFinish,
        OutcomingFromStart,
        OutcomingFromFinish
    }
}
