/*
 * Two financial gallery items, stock and candlestick, that differ only in the ChartCommandId their
 * CommandId override returns. All other behavior is inherited from the base class.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateStockChartItem : ChartCommandGalleryItem {
        public CreateStockChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStockChart;
            }
        }
    }
    public class CreateCandleStickChartItem : ChartCommandGalleryItem {
        public CreateCandleStickChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateCandleStickChart;
            }
        }
    }
}
