/*
 * A single gallery item whose only behavior is returning the box plot command id from its
 * CommandId override.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateBoxPlotChartItem : ChartCommandGalleryItem {
        public CreateBoxPlotChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateBoxPlotChart;
            }
        }
    }
}
