/*
 * Five radar gallery items that mirror the polar group form for form: point, line, scatter line,
 * area and range area. Each returns one fixed ChartCommandId from its protected CommandId override
 * and holds no state. The construction left to the base class is the implicit parameterless call.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateRadarPointChartItem : ChartCommandGalleryItem {
        public CreateRadarPointChartItem() {
        }

        /// <summary>
        /// Protected, so only the class hierarchy reads this value. It never changes, because it is
        /// a compile-time enum constant.
        /// </summary>
        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateRadarPointChart;
            }
        }
    }
    public class CreateRadarLineChartItem : ChartCommandGalleryItem {
        public CreateRadarLineChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateRadarLineChart;
            }
        }
    }
    public class CreateScatterRadarLineChartItem : ChartCommandGalleryItem {
        public CreateScatterRadarLineChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateScatterRadarLineChart;
            }
        }
    }
    /// <summary>
    /// A blank line before the constructor is the only layout difference from the items above.
    /// Behavior is the same: an empty constructor and a single constant override.
    /// </summary>
    public class CreateRadarAreaChartItem : ChartCommandGalleryItem {

        public CreateRadarAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateRadarAreaChart;
            }
        }
    }
    /// <summary>
    /// The range area item ends the radar group. Like the rest, it is public and not sealed, so
    /// CommandId can still be overridden by a subclass.
    /// </summary>
    public class CreateRadarRangeAreaChartItem : ChartCommandGalleryItem {

        public CreateRadarRangeAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateRadarRangeAreaChart;
            }
        }
    }
}
