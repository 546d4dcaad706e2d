/*
 * Three fit outcomes, valued 0 to 2: Fitted, Truncated, NotFitted.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum FitIntoCellResult
    {
        Fitted,
        Truncated,
        NotFitted
    }
}
