/*
 * Exposes what week-cell layout needs: weekend compression, first day of week, appearance, a
 * caption format provider, a per-cell test for hiding content, and two rendering flags.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraScheduler.Services.Internal;

    public interface ISupportWeekCells
    {
        bool CompressWeekend { get; }
        DayOfWeek FirstDayOfWeek { get; }
        WeekViewAppearance PaintAppearance { get; }
        HeaderCaptionFormatProviderBase GetCaptionFormatProvider();
        bool ShouldHideCellContent(SchedulerViewCellBase cell);
        bool EnhancedBorderCalculation { get; }
        bool DisableColorSchemeFormHeaders { get; }
    }
}
