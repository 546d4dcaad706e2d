/*
 * Pass-through designer model for task link options. Every property reads its value live from the
 * wrapped TaskLinkOptions, writes through SetProperty by name, and carries PropertyForOptions.
 * Unlike the free-position and grid layout models, it keeps no cached state and overrides neither
 * Update nor AddChildren, so the constructor only hands the element to the base.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [
    ModelOf(typeof(TaskLinkOptions)),
    TypeConverter(typeof(LocalizableExpandableObjectTypeConverter)),
    DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLinkOptions")
    ]
    public class TaskLinkOptionsModel : ChartElementModel {
        /// <summary>
        /// Casts the base element; the constructor only accepts TaskLinkOptions, so the cast holds
        /// for models built through it.
        /// </summary>
        protected TaskLinkOptions LinkOptions {
            get { return (TaskLinkOptions)ChartElement; }
        }
        /// <summary>
        /// BooleanTypeConverter, used here and on InFront, governs how the two bool values are
        /// converted for display and editing in the property grid.
        /// </summary>
        [
        PropertyForOptions,
        TypeConverter(typeof(BooleanTypeConverter)),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLinkOptions.Visible")
        ]
        public bool Visible {
            get { return LinkOptions.Visible; }
            set { SetProperty("Visible", value); }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLinkOptions.ArrowWidth")
        ]
        public int ArrowWidth {
            // The integer sizes go to SetProperty unchanged; this model makes no range check on
            // them.
            get { return LinkOptions.ArrowWidth; }
            set { SetProperty("ArrowWidth", value); }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLinkOptions.ArrowHeight")
        ]
        public int ArrowHeight {
            get { return LinkOptions.ArrowHeight; }
            set { SetProperty("ArrowHeight", value); }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLinkOptions.MinIndent")
        ]
        public int MinIndent {
            get { return LinkOptions.MinIndent; }
            set { SetProperty("MinIndent", value); }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLinkOptions.Thickness")
        ]
        public int Thickness {
            get { return LinkOptions.Thickness; }
            set { SetProperty("Thickness", value); }
        }
        /// <summary>
        /// ColorSource and Color are exposed side by side; this model does not decide which of them
        /// applies.
        /// </summary>
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLinkOptions.ColorSource"),
        ]
        public TaskLinkColorSource ColorSource {
            get { return LinkOptions.ColorSource; }
            set { SetProperty("ColorSource", value); }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLinkOptions.Color")
        ]
        public Color Color {
            get { return LinkOptions.Color; }
            set { SetProperty("Color", value); }
        }
        [
        PropertyForOptions,
        TypeConverter(typeof(BooleanTypeConverter)),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLinkOptions.InFront")
        ]
        public bool InFront {
            get { return LinkOptions.InFront; }
            set { SetProperty("InFront", value); }
        }
        /// <summary>
        /// Nothing is resolved or cached, so no Update call follows, in contrast to the
        /// free-position models.
        /// </summary>
        protected internal TaskLinkOptionsModel(TaskLinkOptions linkOptions, CustomModelProvider customModelProvider)
            : base(linkOptions, customModelProvider) {
        }
    }
}
