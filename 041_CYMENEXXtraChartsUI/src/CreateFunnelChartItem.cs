/*
 * Two funnel gallery items, 2D and 3D, that differ only in the ChartCommandId their CommandId
 * override returns. Neither holds state nor adds behavior of its own.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateFunnelChartItem : ChartCommandGalleryItem {
        public CreateFunnelChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFunnelChart;
            }
        }
    }
    public class CreateFunnel3DChartItem : ChartCommandGalleryItem {
        public CreateFunnel3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFunnel3DChart;
            }
        }
    }
}
