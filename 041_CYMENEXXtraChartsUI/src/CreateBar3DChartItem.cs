/*
 * Twenty-seven bar-family gallery items, each a ChartCommandGalleryItem subclass that does nothing
 * but return one fixed ChartCommandId from its protected CommandId override. The first nine cover
 * plain stacked, full stacked, side-by-side, Manhattan and waterfall forms. Three shape sets
 * follow (cone, pyramid and cylinder), and each one repeats the same six forms in the same order.
 * No item holds state, and every constructor is empty. Each class returns its own enum member, so
 * the class is the only thing that selects the command.
 */
using CYMENEX.XtraCharts.Commands;
using System.Windows.Forms;

namespace CYMENEX.XtraCharts.UI {
    public class CreateFullStackedBar3DChartItem : ChartCommandGalleryItem {
        /// <summary>
        /// The empty body leaves all construction to the implicit call to the base parameterless
        /// constructor. The base class must therefore expose one for this class to compile.
        /// </summary>
        public CreateFullStackedBar3DChartItem() {
        }

        /// <summary>
        /// Protected and getter-only, so outside code cannot read or change the value. It is a
        /// compile-time constant, so repeated reads never differ.
        /// </summary>
        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateFullStackedBar3DChart;
            }
        }
    }
    public class CreateManhattanBarChartItem : ChartCommandGalleryItem {
        public CreateManhattanBarChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateManhattanBarChart;
            }
        }
    }
    /// <summary>
    /// This item and the three after it return the side-by-side stacked and full stacked members,
    /// in 2D and 3D pairs. Each pair differs only in the 3D suffix of the member it returns.
    /// </summary>
    public class CreateSideBySideFullStackedBarChartItem : ChartCommandGalleryItem {
        public CreateSideBySideFullStackedBarChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSideBySideFullStackedBarChart;
            }
        }
    }
    public class CreateSideBySideFullStackedBar3DChartItem : ChartCommandGalleryItem {
        public CreateSideBySideFullStackedBar3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSideBySideFullStackedBar3DChart;
            }
        }
    }
    public class CreateSideBySideStackedBarChartItem : ChartCommandGalleryItem {
        public CreateSideBySideStackedBarChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSideBySideStackedBarChart;
            }
        }
    }
    public class CreateSideBySideStackedBar3DChartItem : ChartCommandGalleryItem {
        public CreateSideBySideStackedBar3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateSideBySideStackedBar3DChart;
            }
        }
    }
    public class CreateStackedBarChartItem : ChartCommandGalleryItem {
        public CreateStackedBarChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStackedBarChart;
            }
        }
    }
    /// <summary>
    /// The waterfall item sits among the bar items but returns its own command. Its position among
    /// the classes has no effect; only the returned member matters.
    /// </summary>
    public class CreateWaterfallChartItem : ChartCommandGalleryItem {
        public CreateWaterfallChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateWaterfallChart;
            }
        }
    }
    public class CreateStackedBar3DChartItem : ChartCommandGalleryItem {
        public CreateStackedBar3DChartItem() {
        }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateStackedBar3DChart;
            }
        }
    }
    /// <summary>
    /// Starts the cone set. The constructor is written on one line, but like the multi-line empty
    /// constructors above it adds nothing beyond the implicit base call.
    /// </summary>
    public class CreateConeBar3DChartItem : ChartCommandGalleryItem {

        public CreateConeBar3DChartItem() { }

        /// <summary>
        /// The returned name must match an existing ChartCommandId member exactly, or the class
        /// will not compile. Renaming a member in the enum therefore breaks this getter at build
        /// time, not at run time.
        /// </summary>
        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateConeBar3DChart;
            }
        }
    }
    public class CreateConeFullStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreateConeFullStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateConeFullStackedBar3DChart;
            }
        }
    }
    /// <summary>
    /// Unlike the other members in its set, the Manhattan member has no 3D suffix. The same holds
    /// for the pyramid and cylinder Manhattan items below.
    /// </summary>
    public class CreateConeManhattanBarChartItem : ChartCommandGalleryItem {

        public CreateConeManhattanBarChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateConeManhattanBarChart;
            }
        }
    }
    public class CreateConeSideBySideFullStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreateConeSideBySideFullStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateConeSideBySideFullStackedBar3DChart;
            }
        }
    }
    public class CreateConeSideBySideStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreateConeSideBySideStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateConeSideBySideStackedBar3DChart;
            }
        }
    }
    public class CreateConeStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreateConeStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateConeStackedBar3DChart;
            }
        }
    }
    /// <summary>
    /// Starts the pyramid set. It mirrors the cone set member for member and in the same order,
    /// with only the shape prefix of each returned member changed.
    /// </summary>
    public class CreatePyramidBar3DChartItem : ChartCommandGalleryItem {

        public CreatePyramidBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePyramidBar3DChart;
            }
        }
    }
    public class CreatePyramidFullStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreatePyramidFullStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePyramidFullStackedBar3DChart;
            }
        }
    }
    /// <summary>
    /// Like every item here, it adds no override other than CommandId. Any other behavior of the
    /// gallery item is inherited unchanged.
    /// </summary>
    public class CreatePyramidManhattanBarChartItem : ChartCommandGalleryItem {

        public CreatePyramidManhattanBarChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePyramidManhattanBarChart;
            }
        }
    }
    public class CreatePyramidSideBySideFullStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreatePyramidSideBySideFullStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePyramidSideBySideFullStackedBar3DChart;
            }
        }
    }
    public class CreatePyramidSideBySideStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreatePyramidSideBySideStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePyramidSideBySideStackedBar3DChart;
            }
        }
    }
    public class CreatePyramidStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreatePyramidStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreatePyramidStackedBar3DChart;
            }
        }
    }
    /// <summary>
    /// Starts the cylinder set, the third copy of the six-form pattern. A seventh form added to one
    /// shape set would need a matching class in each set to keep the three parallel.
    /// </summary>
    public class CreateCylinderBar3DChartItem : ChartCommandGalleryItem {

        public CreateCylinderBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateCylinderBar3DChart;
            }
        }
    }
    public class CreateCylinderFullStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreateCylinderFullStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateCylinderFullStackedBar3DChart;
            }
        }
    }
    public class CreateCylinderManhattanBarChartItem : ChartCommandGalleryItem {

        public CreateCylinderManhattanBarChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateCylinderManhattanBarChart;
            }
        }
    }
    public class CreateCylinderSideBySideFullStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreateCylinderSideBySideFullStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateCylinderSideBySideFullStackedBar3DChart;
            }
        }
    }
    public class CreateCylinderSideBySideStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreateCylinderSideBySideStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateCylinderSideBySideStackedBar3DChart;
            }
        }
    }
    /// <summary>
    /// The last class in the bar group. It is public and not sealed, so its CommandId can still be
    /// overridden further down the hierarchy.
    /// </summary>
    public class CreateCylinderStackedBar3DChartItem : ChartCommandGalleryItem {

        public CreateCylinderStackedBar3DChartItem() { }

        protected override ChartCommandId CommandId {
            get {
                return ChartCommandId.CreateCylinderStackedBar3DChart;
            }
        }
    }

}
