/*
 * Creates the intermediate view infos for horizontal appointment bars, plus the collections that
 * hold them, and passes the long-appointment highlight setting from the constructor to each view
 * info.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using CYMENEX.XtraScheduler;
    using CYMENEX.XtraScheduler.Internal;

    public class HorizontalAppointmentIntermediateLayoutCalculator : HorizontalAppointmentIntermediateLayoutCalculatorCore {

        public HorizontalAppointmentIntermediateLayoutCalculator(TimeScale scale, AppointmentSnapToCellsMode appointmentsSnapToCells, TimeZoneHelper timeZoneEngine, bool highlightLongAppointments)
            : base(scale, appointmentsSnapToCells, timeZoneEngine) {
                this.HighlightLongAppointments = highlightLongAppointments;
        }

        bool HighlightLongAppointments { get; set; }

        protected internal override AppointmentIntermediateViewInfoCore CreateAppointmentIntermediateViewInfo(Appointment apt, IVisuallyContinuousCellsInfoCore cellsInfo) {
            HorizontalAppointmentViewInfo viewInfo = new HorizontalAppointmentViewInfo(apt, TimeZoneHelper);
            // Only a cells info whose scroll container is a VerticalSingleWeekViewInfo can supply
            // an HTML template; when it returns null, HtmlElement is left unset.
            VerticalSingleWeekViewInfo verticalSingleWeekViewInfo = cellsInfo.ScrollContainer as VerticalSingleWeekViewInfo;
            if (verticalSingleWeekViewInfo != null) {
                CYMENEX.Utils.Html.DxHtmlRootElement parsedElements =
                    verticalSingleWeekViewInfo.ViewInfo.GetHorizontalAppointmentHtmlElement(apt);
                if (parsedElements != null) {
                    viewInfo.HtmlElement = parsedElements;
                    // The client links the template element back to this view info and to the week
                    // view's ViewInfo.
                    viewInfo.HtmlElement.Client =
                        new SupportHtmlTemplateAppointmentImplementation(viewInfo, verticalSingleWeekViewInfo.ViewInfo);
                }
            }
            viewInfo.HighlightLongAppointments = HighlightLongAppointments;
            // The cast throws InvalidCastException unless cellsInfo also implements
            // IVisuallyContinuousCellsInfo.
            return new AppointmentIntermediateViewInfo(viewInfo, (IVisuallyContinuousCellsInfo)cellsInfo);
        }

        protected internal override IAppointmentIntermediateViewInfoCoreCollection CreateIntermediateViewInfoCollection() {
            return new AppointmentIntermediateViewInfoCollection();
        }

        /// <summary>
        /// Creates a collection that is given the resource and interval; the parameterless overload
        /// above creates one without them.
        /// </summary>
        public override IAppointmentIntermediateViewInfoCoreCollection CreateIntermediateViewInfoCollection(Resource resource, TimeInterval interval) {
            return new AppointmentIntermediateViewInfoCollection(resource, interval);
        }
    }
}
