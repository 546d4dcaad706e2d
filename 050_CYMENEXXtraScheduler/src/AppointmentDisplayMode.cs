/*
 * Two display modes: AllResources is 0 and SelectedResource is 1.
 */
namespace CYMENEX.XtraScheduler {
    public enum AppointmentDisplayMode
    {
        AllResources,
        SelectedResource
    }
}
