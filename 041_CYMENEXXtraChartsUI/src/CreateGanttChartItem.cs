/*
 * Two Gantt gallery items, plain and side-by-side, each returning a fixed ChartCommandId from its
 * CommandId override. Their empty constructors leave setup to the base.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI 
{
    public class CreateGanttChartItem : ChartCommandGalleryItem {
        public CreateGanttChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateGanttChart;
            }
        }
    }
    public class CreateSideBySideGanttChartItem : ChartCommandGalleryItem {
        public CreateSideBySideGanttChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSideBySideGanttChart;
            }
        }
    }
}
