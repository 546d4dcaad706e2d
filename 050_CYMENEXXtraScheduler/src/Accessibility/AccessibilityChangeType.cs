/*
 * Declares three change kinds, View, Scroll and Appointments, valued 0, 1 and 2.
 */
namespace CYMENEX.XtraScheduler.Accessibility
{
    public enum AccessibilityChangeType { View, Scroll, Appointments }
}
