/*
 * Abstract designer model for tooltip positions that carry an offset, exposing OffsetX and
 * OffsetY. Getters read the wrapped ToolTipPositionWithOffset directly, and setters hand the
 * property name and new value to SetProperty.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;
namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(ToolTipPositionWithOffset))]
    public abstract class ToolTipPositionWithOffsetModel : ToolTipPositionModel {
        /// <summary>
        /// Hides the base member so OffsetX and OffsetY can read the offsets. The cast throws
        /// InvalidCastException for any other position type.
        /// </summary>
        protected ToolTipPositionWithOffset TooltipPosition {
            get { return (ToolTipPositionWithOffset)base.TooltipPosition; }
        }
        [PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ToolTipPositionWithOffset.OffsetX")]
        public int OffsetX {
            get { return TooltipPosition.OffsetX; }
            set { SetProperty("OffsetX", value); }
        }
        [PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ToolTipPositionWithOffset.OffsetY")]
        public int OffsetY {
            get { return TooltipPosition.OffsetY; }
            set { SetProperty("OffsetY", value); }
        }
        protected internal ToolTipPositionWithOffsetModel(ToolTipPositionWithOffset tooltipPosition, CustomModelProvider customModelProvider) : base(tooltipPosition, customModelProvider) {
        }
    }
}
