/*
 * Two range area gallery items, 2D and 3D, that differ only in the ChartCommandId their CommandId
 * override returns. Both use empty one-line constructors.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateRangeAreaChartItem : ChartCommandGalleryItem {
        public CreateRangeAreaChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateRangeAreaChart;
            }
        }
    }
    public class CreateRangeArea3DChartItem : ChartCommandGalleryItem {
        public CreateRangeArea3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateRangeArea3DChart;
            }
        }
    }
}
