/*
 * Gallery item with an empty constructor; its overridden CommandId property returns
 * ChartCommandId.CreateRotatedSideBySideFullStackedBarChart, and all other behavior comes from
 * ChartCommandGalleryItem.
 */
using CYMENEX.XtraCharts.Commands;
namespace CYMENEX.XtraCharts.UI {
    public class CreateRotatedSideBySideFullStackedBarChartItem : ChartCommandGalleryItem {
        public CreateRotatedSideBySideFullStackedBarChartItem() { }
        protected override ChartCommandId CommandId { get { return ChartCommandId.CreateRotatedSideBySideFullStackedBarChart; } }
    }
}
