/*
 * Ties the behavior inherited from ChartCommandGalleryItem to
 * ChartCommandId.CreateRotatedSideBySideStackedBarChart by overriding CommandId; the parameterless
 * constructor does no work.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateRotatedSideBySideStackedBarChartItem : ChartCommandGalleryItem {
        public CreateRotatedSideBySideStackedBarChartItem() { }
        protected override ChartCommandId CommandId { get { return ChartCommandId.CreateRotatedSideBySideStackedBarChart; } }
    }
}
