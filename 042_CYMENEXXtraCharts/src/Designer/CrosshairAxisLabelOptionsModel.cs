using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(CrosshairAxisLabelOptions))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairAxisLabelOptions")]
    public class CrosshairAxisLabelOptionsModel : TextOptionsModel {
        protected CrosshairAxisLabelOptions CrosshairAxisLabelOptions {
            get { return (CrosshairAxisLabelOptions)TextOptions; }
        }
        [PropertyForOptions("Behavior"), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairAxisLabelOptions.Visibility")]
        public DefaultBoolean Visibility {
            get { return CrosshairAxisLabelOptions.Visibility; }
            set { SetProperty("Visibility", value); }
        }
        [PropertyForOptions("Behavior"), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairAxisLabelOptions.Pattern")
#if !SL && !DXPORTABLE
            , Editor(typeof(CrosshairAxisLabelModelPatternEditor), typeof(UITypeEditor))
#endif
        ]
        public string Pattern {
            get { return CrosshairAxisLabelOptions.Pattern; }
            set { SetProperty("Pattern", value); }
        }
        [PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CrosshairAxisLabelOptions.BackColor")]
        public System.Drawing.Color BackColor {
            get { return CrosshairAxisLabelOptions.BackColor; }
            set { SetProperty("BackColor", value); }
        }
        protected internal CrosshairAxisLabelOptionsModel(CrosshairAxisLabelOptions crosshairAxisLabelOptions, CustomModelProvider customModelProvider) : base(crosshairAxisLabelOptions, customModelProvider) {}
    }
}
