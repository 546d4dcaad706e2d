/*
 * Eleven line-chart gallery items, each a ChartCommandGalleryItem subclass that returns one fixed
 * ChartCommandId from its protected CommandId override. They cover plain, scatter, spline,
 * stacked, full stacked and step lines, and most forms come as a 2D and 3D pair. None keeps
 * fields, and every constructor is empty, so the returned enum member is the only difference
 * between them.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateLineChartItem : ChartCommandGalleryItem {
        /// <summary>
        /// The one-line empty constructor only triggers the implicit base parameterless
        /// constructor.
        /// </summary>
        public CreateLineChartItem() { }

        /// <summary>
        /// Getter-only and protected, returning a constant, so the value cannot be set and never
        /// varies between reads.
        /// </summary>
        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateLineChart;
            }
        }
    }
    public class CreateLine3DChartItem : ChartCommandGalleryItem {
        public CreateLine3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateLine3DChart;
            }
        }
    }
    public class CreateFullStackedLineChartItem : ChartCommandGalleryItem {
        public CreateFullStackedLineChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFullStackedLineChart;
            }
        }
    }
    public class CreateFullStackedLine3DChartItem : ChartCommandGalleryItem {
        public CreateFullStackedLine3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFullStackedLine3DChart;
            }
        }
    }
    /// <summary>
    /// The scatter line item has no 3D partner here; it is the only line form shown without one.
    /// </summary>
    public class CreateScatterLineChartItem : ChartCommandGalleryItem {
        public CreateScatterLineChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateScatterLineChart;
            }
        }
    }
    /// <summary>
    /// Spline items come as a 2D and 3D pair, and each class maps to its own member. Mixing up
    /// which class returns which member would silently change what the item stands for, because
    /// both members are valid.
    /// </summary>
    public class CreateSplineChartItem : ChartCommandGalleryItem {
        public CreateSplineChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSplineChart;
            }
        }
    }
    public class CreateSpline3DChartItem : ChartCommandGalleryItem {
        public CreateSpline3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSpline3DChart;
            }
        }
    }
    /// <summary>
    /// The stacked and full stacked line items follow the same 2D and 3D pairing, each returning a
    /// distinct member.
    /// </summary>
    public class CreateStackedLineChartItem : ChartCommandGalleryItem {
        public CreateStackedLineChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStackedLineChart;
            }
        }
    }
    public class CreateStackedLine3DChartItem : ChartCommandGalleryItem {
        public CreateStackedLine3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStackedLine3DChart;
            }
        }
    }
    public class CreateStepLineChartItem : ChartCommandGalleryItem {
        public CreateStepLineChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStepLineChart;
            }
        }
    }
    /// <summary>
    /// The last line item. It is public and not sealed, so a subclass could override CommandId
    /// again.
    /// </summary>
    public class CreateStepLine3DChartItem : ChartCommandGalleryItem {
        public CreateStepLine3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStepLine3DChart;
            }
        }
    }

}
