/*
 * Three doughnut gallery items, plain, nested and 3D, each returning its own fixed ChartCommandId
 * from a protected CommandId override, with no fields and empty constructors.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateDoughnutChartItem : ChartCommandGalleryItem {
        public CreateDoughnutChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateDoughnutChart;
            }
        }
    }
    /// <summary>
    /// The nested variant differs from the plain one only in the enum member returned; nothing else
    /// about the item changes.
    /// </summary>
    public class CreateNestedDoughnutChartItem : ChartCommandGalleryItem {
        public CreateNestedDoughnutChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateNestedDoughnutChart;
            }
        }
    }
    public class CreateDoughnut3DChartItem : ChartCommandGalleryItem {
        public CreateDoughnut3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateDoughnut3DChart;
            }
        }
    }
}
