/*
 * Gallery item that adds nothing to its base except returning
 * ChartCommandId.CreateRotatedFullStackedBarChart from the overridden CommandId property.
 */
using CYMENEX.XtraCharts.Commands;
namespace CYMENEX.XtraCharts.UI {
    public class CreateRotatedFullStackedBarChartItem : ChartCommandGalleryItem {
        public CreateRotatedFullStackedBarChartItem() { }
        protected override ChartCommandId CommandId { get { return ChartCommandId.CreateRotatedFullStackedBarChart; } }
    }
}
