/*
 * Five polar gallery items (point, line, scatter line, area and range area). Each is a
 * ChartCommandGalleryItem subclass that returns one fixed ChartCommandId from its protected
 * CommandId override. They keep no fields and have empty constructors, so the returned member is
 * the only thing that distinguishes them.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreatePolarPointChartItem : ChartCommandGalleryItem {
        public CreatePolarPointChartItem() {
        }

        /// <summary>
        /// A constant getter with no side effects. The member name must exist in ChartCommandId, or
        /// the class fails to compile.
        /// </summary>
        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePolarPointChart;
            }
        }
    }
    public class CreatePolarLineChartItem : ChartCommandGalleryItem {
        public CreatePolarLineChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePolarLineChart;
            }
        }
    }
    /// <summary>
    /// The scatter polar line item returns a separate member from the plain polar line item above,
    /// so the two remain distinct commands.
    /// </summary>
    public class CreateScatterPolarLineChartItem : ChartCommandGalleryItem {
        public CreateScatterPolarLineChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateScatterPolarLineChart;
            }
        }
    }
    public class CreatePolarAreaChartItem : ChartCommandGalleryItem {
        public CreatePolarAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePolarAreaChart;
            }
        }
    }
    /// <summary>
    /// The range area item closes the polar group and follows the same pattern, with nothing added
    /// beyond the override.
    /// </summary>
    public class CreatePolarRangeAreaChartItem : ChartCommandGalleryItem {
        public CreatePolarRangeAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePolarRangeAreaChart;
            }
        }
    }
}
