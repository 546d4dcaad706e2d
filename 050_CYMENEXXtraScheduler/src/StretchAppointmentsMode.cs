/*
 * Two stretch modes: GrowOnly is 0 and GrowAndShrink is 1.
 */
namespace CYMENEX.XtraScheduler
{
    using CYMENEX.Utils;

    public enum StretchAppointmentsMode
    {
        GrowOnly,
        GrowAndShrink
    }
}
