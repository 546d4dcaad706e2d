/*
 * Sixteen area-chart gallery items, each a ChartCommandGalleryItem subclass whose only behavior is
 * reporting a fixed ChartCommandId through its CommandId override. None of them keeps a field or
 * takes constructor arguments, so anything an item does beyond naming its command comes from the
 * base class. Every class in this group returns a different enum member, so which class is created
 * decides which command the item stands for.
 */
using CYMENEX.XtraCharts.Commands;

namespace CYMENEX.XtraCharts.UI {
    public class CreateAreaChartItem : ChartCommandGalleryItem {
        /// <summary>
        /// The body is empty, so constructing the item only runs the base class's parameterless
        /// constructor, which C# calls implicitly. The class adds no state of its own.
        /// </summary>
        public CreateAreaChartItem() {
        }

        /// <summary>
        /// This override is the only member the subclass supplies. Because it is protected, only
        /// this class and its subclasses can read it. The getter returns a constant and has no side
        /// effects, so every read gives the same value.
        /// </summary>
        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateAreaChart;
            }
        }
    }
    /// <summary>
    /// Built like the item above but names the 3D variant of the command. Swapping the members
    /// returned by these two classes would swap what the two items stand for.
    /// </summary>
    public class CreateArea3DChartItem : ChartCommandGalleryItem {
        public CreateArea3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateArea3DChart;
            }
        }
    }
    public class CreateFullStackedAreaChartItem : ChartCommandGalleryItem {
        public CreateFullStackedAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFullStackedAreaChart;
            }
        }
    }
    /// <summary>
    /// The full stacked variants differ from their neighbours only in the enum member they return.
    /// A new variant needs one more subclass with its own CommandId override and no other change to
    /// these classes.
    /// </summary>
    public class CreateFullStackedStepAreaChartItem : ChartCommandGalleryItem {
        public CreateFullStackedStepAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFullStackedStepAreaChart;
            }
        }
    }
    public class CreateFullStackedArea3DChartItem : ChartCommandGalleryItem {
        public CreateFullStackedArea3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFullStackedArea3DChart;
            }
        }
    }
    public class CreateFullStackedSplineAreaChartItem : ChartCommandGalleryItem {
        public CreateFullStackedSplineAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFullStackedSplineAreaChart;
            }
        }
    }
    public class CreateFullStackedSplineArea3DChartItem : ChartCommandGalleryItem {
        public CreateFullStackedSplineArea3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFullStackedSplineArea3DChart;
            }
        }
    }
    public class CreateSplineAreaChartItem : ChartCommandGalleryItem {
        public CreateSplineAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSplineAreaChart;
            }
        }
    }
    public class CreateSplineArea3DChartItem : ChartCommandGalleryItem {
        public CreateSplineArea3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSplineArea3DChart;
            }
        }
    }
    /// <summary>
    /// The class is public and not sealed, so a further subclass could override CommandId again and
    /// replace this value.
    /// </summary>
    public class CreateStackedAreaChartItem : ChartCommandGalleryItem {
        public CreateStackedAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStackedAreaChart;
            }
        }
    }
    public class CreateStackedStepAreaChartItem : ChartCommandGalleryItem {
        public CreateStackedStepAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStackedStepAreaChart;
            }
        }
    }
    public class CreateStackedArea3DChartItem : ChartCommandGalleryItem {
        public CreateStackedArea3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStackedArea3DChart;
            }
        }
    }
    public class CreateStackedSplineAreaChartItem : ChartCommandGalleryItem {
        public CreateStackedSplineAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStackedSplineAreaChart;
            }
        }
    }
    public class CreateStackedSplineArea3DChartItem : ChartCommandGalleryItem {
        public CreateStackedSplineArea3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStackedSplineArea3DChart;
            }
        }
    }
    /// <summary>
    /// The step area items end the list. As with the others, the returned member is the only thing
    /// that sets this item apart.
    /// </summary>
    public class CreateStepAreaChartItem : ChartCommandGalleryItem {
        public CreateStepAreaChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStepAreaChart;
            }
        }
    }
    public class CreateStepArea3DChartItem : ChartCommandGalleryItem {
        public CreateStepArea3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStepArea3DChart;
            }
        }
    }
}
