/*
 * Two actions: Skip is 0 and Process is 1.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum OwnerAppointmentsAction
    {
        Skip,
        Process
    }
}
