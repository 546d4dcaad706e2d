/*
 * Two gallery items, point and bubble, that differ only in the ChartCommandId their CommandId
 * override returns. Both have empty constructors.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreatePointChartItem : ChartCommandGalleryItem {
        public CreatePointChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePointChart;
            }
        }
    }
    public class CreateBubbleChartItem : ChartCommandGalleryItem {
        public CreateBubbleChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateBubbleChart;
            }
        }
    }
}
