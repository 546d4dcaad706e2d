/*
 * Designer model for text appearance that wraps a TextOptions element. It reads the text color,
 * font and antialiasing setting live and writes them through SetProperty by name. Its properties
 * are grouped under the Appearance category and, unlike the other option models here, carry no
 * PropertyForOptions attribute.
 */
using System.ComponentModel;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using System.Drawing;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [
    ModelOf(typeof(TextOptions)),
    TypeConverter(typeof(CYMENEX.XtraCharts.Design.TextOptionsTypeConverter)),
    DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TextOptions")
    ]
    public class TextOptionsModel : ChartElementModel {
        /// <summary>
        /// Casts the base element; the constructor only accepts TextOptions, so the cast holds for
        /// models built through it.
        /// </summary>
        protected TextOptions TextOptions {
            get { return (TextOptions)ChartElement; }
        }
        [
        LocalizableCategory(DesignerCategories.Appearance),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TextOptions.TextColor")
        ]
        public Color TextColor {
            get { return TextOptions.TextColor; }
            set { SetProperty("TextColor", value); }
        }
        [
        LocalizableCategory(DesignerCategories.Appearance),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TextOptions.DXFont")
        ]
        public DXFont DXFont {
            get { return TextOptions.DXFont; }
            set { SetProperty("DXFont", value); }
        }
        [
        LocalizableCategory(DesignerCategories.Appearance),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TextOptions.EnableAntialiasing")
        ]
        public DefaultBoolean EnableAntialiasing {
            get { return TextOptions.EnableAntialiasing; }
            set { SetProperty("EnableAntialiasing", value); }
        }
        /// <summary>
        /// Adds no children and calls no Update, since every property is read from the element on
        /// demand.
        /// </summary>
        protected internal TextOptionsModel(TextOptions textOptions, CustomModelProvider customModelProvider)
            : base(textOptions, customModelProvider) {
        }
    }
}
