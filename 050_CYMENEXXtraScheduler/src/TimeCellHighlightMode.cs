/*
 * Three highlight modes: PastDays, OddWeeks and None, valued 0 to 2.
 */
namespace CYMENEX.XtraScheduler {
    public enum TimeCellHighlightMode {
        PastDays,
        OddWeeks,
        None
    }
}
