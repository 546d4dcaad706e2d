/*
 * Builds the preliminary appointment layout for timeline cell containers. The calculator takes its
 * stretch setting from the timeline display options and fetches horizontal HTML appointment
 * elements. It sets a minimum appointment size and uses the base scale width as the cell minimum.
 * A container's previous result is reused when its interval has not changed. The auto-height
 * variant returns the incoming layout collection unchanged.
 */
namespace CYMENEX.XtraScheduler.Internal {
    using System;
    using CYMENEX.XtraScheduler.Drawing;
    using Utils.Html;

    #region TimelineViewAppointmentAutoHeightPreliminaryLayoutCalculator

    internal class TimelineViewAppointmentAutoHeightPreliminaryLayoutCalculator : TimelineViewAppointmentPreliminaryLayoutCalculator {
        public TimelineViewAppointmentAutoHeightPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo)
            : base(viewInfo) {
        }

        /// <summary>
        /// No arrangement happens here: the collection passed in is returned as is.
        /// </summary>
        protected override AppointmentLayoutInfoCollection CalculateAppointmentLayout(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo) {
            return appointmentLayoutInfoCollection;
        }

    }

    #endregion

    #region TimelineViewAppointmentPreliminaryLayoutCalculator
    internal class TimelineViewAppointmentPreliminaryLayoutCalculator : AppointmentPreliminaryLayoutCalculator {
        public TimelineViewAppointmentPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo)
            : base(viewInfo) {
        }

        protected override bool StretchAppointments { get { return TimelineView.AppointmentDisplayOptions.StretchAppointments; } }

        TimelineView TimelineView { get { return ViewInfo.View as TimelineView; } }

        internal override AppointmentLayoutInfoCalculator CreateAppointmentLayoutInfoCalculator(CellContainerLayoutInfo appointmentLayoutInfo) {
            AppointmentLayoutInfoCalculator calculator = base.CreateAppointmentLayoutInfoCalculator(appointmentLayoutInfo);
            calculator.GetAppointmentHtmlElement = ViewInfo.GetHorizontalAppointmentHtmlElement;
            return calculator;
        }

        /// <summary>
        /// Reuse is allowed only for a TimelineBase container that is already calculated and whose
        /// interval matches its previous one.
        /// </summary>
        protected override bool CanReusePrevContainerCalculation(SchedulerViewCellContainer container) {
            TimelineBase cell = container as TimelineBase;
            if (cell == null)
                return false;
            return cell.PrevInterval == cell.Interval && cell.IsCalculated;
        }

        protected override CellContainerLayoutInfo CreateCellContainerLayoutInfo(SchedulerViewCellContainer cellContainer) {
            CellContainerLayoutInfo info = base.CreateCellContainerLayoutInfo(cellContainer);
            AppointmentPainter painter = TimelineView.ViewInfo.Painter.AppointmentPainter;
            // Because minWidth starts at 0, the minimum appointment size always ends up as
            // SelectedBorderWidth + 2. For example, a border width of 3 gives 5.
            int selectedBorderWidth = CYMENEX.XtraScheduler.Drawing.AppointmentViewInfo.SelectedBorderWidth + 2;
            int minWidth = 0;
            if (minWidth == 0)
                minWidth = selectedBorderWidth;
            info.AppointmentMinSize = Math.Min(minWidth, selectedBorderWidth);

            // A cell can be no narrower than one unit of the base scale.
            info.CellMinSize = TimelineView.ViewInfo.BaseScale.Width;
            return info;
        }

        /// <summary>
        /// With auto-height cells enabled, the calculation also waits for all threads, even when
        /// the base would not.
        /// </summary>
        protected override bool NeedWaitForAllThreads() {
            return base.NeedWaitForAllThreads() || TimelineView.ViewInfo.IsAutoHeightCellsEnabled();
        }
    }
    #endregion
}
