/*
 * Designer-side wrapper for a free crosshair label position. DockCorner is read live from the
 * wrapped element. DockTarget is exposed as the chart's model of the target element, not the raw
 * element, and that model is resolved through the enclosing ChartModel in Update. The constructor
 * runs Update once, and Update rebuilds the child list before calling the base update. Both
 * setters pass the new value to SetProperty by name instead of writing it to the element.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;
using System.Drawing.Design;

namespace CYMENEX.XtraCharts.Designer {
    [
    ModelOf(typeof(CrosshairFreePosition)),
    TypeConverter(typeof(CYMENEX.XtraCharts.Design.CrosshairFreePositionTypeConverter)),
    DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairFreePosition")
    ]
    public class CrosshairFreePositionModel: CrosshairLabelPositionModel {
        ChartElementModel dockTargetModel;

        /// <summary>
        /// Hides the base accessor with a narrower cast. The constructor only accepts a
        /// CrosshairFreePosition, so the cast holds for models built through it.
        /// </summary>
        protected CrosshairFreePosition LabelPosition {
            get { return (CrosshairFreePosition)base.LabelPosition; }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairFreePosition.DockCorner")
        ]
        public DockCorner DockCorner {
            get { return LabelPosition.DockCorner; }
            set { SetProperty("DockCorner", value); }
        }
        [
        Editor(typeof(DockTargetModelUITypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(DockTargetModelTypeConverter)),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairFreePosition.DockTarget")
        ]
        public ChartElementModel DockTarget {
            // Returns the model cached by the last successful Update rather than doing a fresh
            // lookup; the field stays null while no ChartModel parent has been found.
            get { return dockTargetModel; }
            set { SetProperty("DockTarget", value); }
        }
        protected internal CrosshairFreePositionModel(CrosshairFreePosition seriesLabel, CustomModelProvider customModelProvider)
            : base(seriesLabel, customModelProvider) {
            Update();
        }
        internal override void Update() {
            ChartModel chart = this.FindParent<ChartModel>();
            // Without a ChartModel ancestor there is nothing to resolve against, so the cached
            // target, the children and the base update are all left as they were.
            if (chart == null)
                return;
            dockTargetModel = chart.FindElementModel(LabelPosition.DockTarget);
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
