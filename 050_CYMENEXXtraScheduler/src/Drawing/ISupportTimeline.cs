/*
 * Exposes work days and the timeline appearance to timeline drawing code.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using CYMENEX.Utils.Drawing;

    public interface ISupportTimeline
    {
        WorkDaysCollection WorkDays { get; }
        BaseViewAppearance TimelinePaintAppearance { get; }
    }
}
