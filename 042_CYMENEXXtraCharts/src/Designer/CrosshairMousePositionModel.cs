/*
 * Designer model for a crosshair mouse-position object, tied to it through attributes and given a
 * type converter and display name; it passes the object to its base label-position model and reads
 * it back typed.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Design;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
    [
    ModelOf(typeof(CrosshairMousePosition)),
    TypeConverter(typeof(CrosshairMousePositionTypeConverter)),
    DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairMousePosition")
    ]
    public class CrosshairMousePositionModel : CrosshairLabelPositionModel {
        /// <summary>
        /// Hides the base property and casts its value, so code here gets the mouse-position type
        /// directly.
        /// </summary>
        protected CrosshairMousePosition LabelPosition { get { return (CrosshairMousePosition)base.LabelPosition; } }
        protected internal CrosshairMousePositionModel(CrosshairMousePosition seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
    }
}
