/*
 * Flags enum with values 1, 2 and 4 that can combine; no member has the value 0.
 */
namespace CYMENEX.XtraScheduler {
    using System;

    [Flags]
    public enum TimeMarkerStyle
    {
        Default = 1,
        Line = 2,
        Appearance = 4
    }
}
