/*
 * Wraps a ToolTipMousePosition as a designer model. It adds no editable properties of its own,
 * only type-specific attributes and a typed view of the wrapped position.
 */
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

using System.ComponentModel;
namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(ToolTipMousePosition))]
    [TypeConverter(typeof(ToolTipMousePositionTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ToolTipMousePosition")]
    public class ToolTipMousePositionModel : ToolTipPositionModel {
        /// <summary>
        /// Hides the base TooltipPosition by casting its value to ToolTipMousePosition, which
        /// throws InvalidCastException for any other type.
        /// </summary>
        protected ToolTipMousePosition TooltipPosition {
            get { return (ToolTipMousePosition)base.TooltipPosition; }
        }
        protected internal ToolTipMousePositionModel(ToolTipMousePosition tooltipPosition, CustomModelProvider customModelProvider) : base(tooltipPosition, customModelProvider) {
        }
    }
}
