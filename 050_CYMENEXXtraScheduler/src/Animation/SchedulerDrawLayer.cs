/*
 * Flags enum in which Both, 3, equals Background (1) combined with Foreground (2).
 */
namespace CYMENEX.XtraScheduler.Animation {
    using System;

    [Flags]
    public enum SchedulerDrawLayer
    {
        Background = 1,
        Foreground = 2,
        Both = 3
    }
}
