/*
 * Wraps a ToolTipRelativePosition as a designer model. OffsetX and OffsetY come from
 * ToolTipPositionWithOffsetModel, and this class adds only its own attributes and a typed view of
 * the position.
 */
using System.ComponentModel;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(ToolTipRelativePosition))]
    [TypeConverter(typeof(ToolTipRelativePositionTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ToolTipRelativePosition")]
    public class ToolTipRelativePositionModel : ToolTipPositionWithOffsetModel {
        /// <summary>
        /// Casts the base class's already-narrowed value one step further, to
        /// ToolTipRelativePosition.
        /// </summary>
        protected ToolTipRelativePosition TooltipPosition {
            get { return (ToolTipRelativePosition)base.TooltipPosition; }
        }
        protected internal ToolTipRelativePositionModel(ToolTipRelativePosition tooltipPosition, CustomModelProvider customModelProvider) : base(tooltipPosition, customModelProvider) {
        }
    }
}
