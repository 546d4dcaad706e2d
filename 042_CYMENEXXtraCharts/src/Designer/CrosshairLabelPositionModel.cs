/*
 * Abstract base for the designer models of crosshair label positions, holding the horizontal and
 * vertical offsets they share. Getters read the wrapped element live, and setters pass the new
 * value to SetProperty by property name.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
    [
    ModelOf(typeof(CrosshairLabelPosition)),
    TypeConverter(typeof(CYMENEX.Utils.Design.LocalizableExpandableObjectTypeConverter))
    ]
    public abstract class CrosshairLabelPositionModel: ChartElementModel {
        /// <summary>
        /// Derived models such as CrosshairFreePositionModel hide this accessor with a narrower
        /// cast of the same element.
        /// </summary>
        protected CrosshairLabelPosition LabelPosition {
            get { return (CrosshairLabelPosition)ChartElement; }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairLabelPosition.OffsetX")
        ]
        public int OffsetX {
            get { return LabelPosition.OffsetX; }
            set { SetProperty("OffsetX", value); }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairLabelPosition.OffsetY")
        ]
        public int OffsetY {
            get { return LabelPosition.OffsetY; }
            set { SetProperty("OffsetY", value); }
        }

        protected internal CrosshairLabelPositionModel(CrosshairLabelPosition labelPosition, CustomModelProvider customModelProvider)
            : base(labelPosition, customModelProvider) {
        }
    }
}
