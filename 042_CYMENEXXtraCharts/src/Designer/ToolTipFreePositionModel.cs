/*
 * Designer model for a free tooltip position, following the same pattern as the crosshair
 * free-position model. Its offsets come from ToolTipPositionWithOffsetModel, DockCorner is read
 * live from the element, and DockTarget is the chart's model of the target element, resolved in
 * Update through the enclosing ChartModel. The constructor runs Update once, and each Update
 * clears and re-adds children before the base update.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;
using System.Drawing.Design;

namespace CYMENEX.XtraCharts.Designer {
    [
    ModelOf(typeof(ToolTipFreePosition)),
    TypeConverter(typeof(CYMENEX.XtraCharts.Design.ToolTipFreePositionTypeConverter)),
    DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ToolTipFreePosition")
    ]
    public class ToolTipFreePositionModel : ToolTipPositionWithOffsetModel {
        ChartElementModel dockTargetModel;

        /// <summary>
        /// Hides the base accessor with a narrower cast that holds because the constructor only
        /// accepts a ToolTipFreePosition.
        /// </summary>
        protected ToolTipFreePosition TooltipPosition {
            get { return (ToolTipFreePosition)base.TooltipPosition; }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ToolTipFreePosition.DockCorner")
        ]
        public ToolTipDockCorner DockCorner {
            get { return TooltipPosition.DockCorner; }
            set { SetProperty("DockCorner", value); }
        }
        [
        Editor(typeof(DockTargetModelUITypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(DockTargetModelTypeConverter)),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ToolTipFreePosition.DockTarget")
        ]
        public ChartElementModel DockTarget {
            // Returns the model cached by the last Update that found a ChartModel, not a fresh
            // lookup of the element's current DockTarget.
            get { return dockTargetModel; }
            set { SetProperty("DockTarget", value); }
        }
        protected internal ToolTipFreePositionModel(ToolTipFreePosition tooltipPosition, CustomModelProvider customModelProvider)
            : base(tooltipPosition, customModelProvider) {
            Update();
        }
        internal override void Update() {
            ChartModel chart = this.FindParent<ChartModel>();
            // With no ChartModel ancestor the method stops here, leaving dockTargetModel, the
            // children and the base state unchanged.
            if (chart == null)
                return;
            dockTargetModel = chart.FindElementModel(TooltipPosition.DockTarget);
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
