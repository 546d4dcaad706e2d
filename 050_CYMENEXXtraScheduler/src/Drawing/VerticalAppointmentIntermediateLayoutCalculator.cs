/*
 * Builds the concrete vertical-layout objects the core calculator asks for: each appointment
 * becomes a VerticalAppointmentViewInfo, stamped with the long-appointment highlight flag given at
 * construction and paired with its cells info, and results go into
 * AppointmentIntermediateViewInfoCollection instances.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using CYMENEX.XtraScheduler;

    public class VerticalAppointmentIntermediateLayoutCalculator : VerticalAppointmentIntermediateLayoutCalculatorCore {
        public VerticalAppointmentIntermediateLayoutCalculator(TimeScaleFixedInterval scale, AppointmentSnapToCellsMode appointmentsSnapToCells, TimeZoneHelper timeZoneEngine, bool highlightLongAppointments)
            : base(scale, appointmentsSnapToCells, timeZoneEngine) {
            this.HighlightLongAppointments = highlightLongAppointments;
        }

        /// <summary>
        /// Set once in the constructor and copied onto every view info this calculator creates.
        /// </summary>
        private bool HighlightLongAppointments { get; }

        /// <summary>
        /// cellsInfo must also implement IVisuallyContinuousCellsInfo, or the cast throws
        /// InvalidCastException.
        /// </summary>
        protected internal override AppointmentIntermediateViewInfoCore CreateAppointmentIntermediateViewInfo(Appointment apt, IVisuallyContinuousCellsInfoCore cellsInfo) {
            return new AppointmentIntermediateViewInfo(
                new VerticalAppointmentViewInfo(apt, base.TimeZoneHelper) { HighlightLongAppointments = this.HighlightLongAppointments },
                (IVisuallyContinuousCellsInfo)cellsInfo);
        }

        protected internal override IAppointmentIntermediateViewInfoCoreCollection CreateIntermediateViewInfoCollection() {
            return new AppointmentIntermediateViewInfoCollection();
        }
        /// <summary>
        /// Unlike the parameterless overload, this collection is bound to the given resource and
        /// interval.
        /// </summary>
        public override IAppointmentIntermediateViewInfoCoreCollection CreateIntermediateViewInfoCollection(Resource resource, TimeInterval interval) {
            return new AppointmentIntermediateViewInfoCollection(resource, interval);
        }
    }
}
