/*
 * Exposes what a time ruler needs: time zone helper, day view appearance, format strings and
 * scale.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using CYMENEX.Utils.Drawing;

    public interface ISupportTimeRuler
    {
        TimeZoneHelper TimeZoneHelper { get; }
        DayViewAppearance PaintAppearance { get; }
        XtraScheduler.Services.ITimeRulerFormatStringService GetFormatStringProvider();
        TimeSpan TimeScale { get; }
    }
}
