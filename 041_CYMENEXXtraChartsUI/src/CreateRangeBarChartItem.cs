/*
 * Two range bar gallery items, plain and side-by-side, each returning its own fixed ChartCommandId
 * from a protected CommandId override, with no state.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateRangeBarChartItem : ChartCommandGalleryItem {
        public CreateRangeBarChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateRangeBarChart;
            }
        }
    }
    public class CreateSideBySideRangeBarChartItem : ChartCommandGalleryItem {
        public CreateSideBySideRangeBarChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSideBySideRangeBarChart;
            }
        }
    }
}
