/*
 * Declares a background color and one raise method for each custom-draw target, letting drawing
 * code pass each element to its matching custom-draw event.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Drawing;

    public interface ISupportCustomDraw
    {
        Color BackgroundColor { get; }

        void RaiseCustomDrawTimeCell(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawDayViewAllDayArea(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawResourceHeader(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawGroupSeparator(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawDayHeader(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawWeekViewTopLeftCorner(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawDayOfWeekHeader(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawDayViewTimeRuler(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawTimeIndicator(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawAppointmentBackground(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawAppointment(CustomDrawObjectEventArgs e);
        void RaiseCustomDrawDependency(CustomDrawObjectEventArgs e);
        /// <summary>
        /// Only these two raise methods take specialised args; every other target uses
        /// CustomDrawObjectEventArgs.
        /// </summary>
        void RaiseCustomDrawAppointmentFlyoutSubject(CustomDrawAppointmentFlyoutSubjectEventArgs e);
        void RaiseCustomDrawTimeRegion(CustomDrawTimeRegionEventArgs e);
        void RaiseCustomDrawTabHeader(CustomDrawObjectEventArgs e);
    }
}
