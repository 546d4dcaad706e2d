/*
 * Two pie gallery items, 2D and 3D, each returning its own fixed ChartCommandId from a protected
 * CommandId override and adding no state.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreatePieChartItem : ChartCommandGalleryItem {
        public CreatePieChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePieChart;
            }
        }
    }
    public class CreatePie3DChartItem : ChartCommandGalleryItem {
        public CreatePie3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePie3DChart;
            }
        }
    }

}
