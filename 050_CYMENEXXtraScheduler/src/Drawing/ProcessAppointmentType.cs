/*
 * Three appointment filters: All, Selected and NotSelected, valued 0 to 2.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum ProcessAppointmentType
    {
        All,
        Selected,
        NotSelected
    }
}
