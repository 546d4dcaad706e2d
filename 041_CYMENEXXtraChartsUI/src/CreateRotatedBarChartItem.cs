/*
 * Gallery item whose only own logic is returning ChartCommandId.CreateRotatedBarChart from
 * CommandId; everything else comes from ChartCommandGalleryItem.
 */
using CYMENEX.XtraCharts.Commands;
namespace CYMENEX.XtraCharts.UI {
    public class CreateRotatedBarChartItem : ChartCommandGalleryItem {
        public CreateRotatedBarChartItem() {
        }
        protected override ChartCommandId CommandId { get { return ChartCommandId.CreateRotatedBarChart; } }
    }
}
