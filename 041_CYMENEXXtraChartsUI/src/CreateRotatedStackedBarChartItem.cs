/*
 * Gallery item subclass that only overrides CommandId to return
 * ChartCommandId.CreateRotatedStackedBarChart; the constructor is empty and other behavior is
 * inherited.
 */
using CYMENEX.XtraCharts.Commands;
namespace CYMENEX.XtraCharts.UI {
    public class CreateRotatedStackedBarChartItem : ChartCommandGalleryItem {
        public CreateRotatedStackedBarChartItem() {
        }
        protected override ChartCommandId CommandId { get { return ChartCommandId.CreateRotatedStackedBarChart; } }
    }
}
