using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.Utils.Design;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(IntervalOptionsBase))]
    [TypeConverter(typeof(LocalizableExpandableObjectTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.IntervalOptionsBase")]
    public abstract class IntervalOptionsBaseModel : ChartElementModel {
        IntervalOptionsBase IntervalOptionsBase {
            get { return (IntervalOptionsBase)ChartElement; }
        }
        protected internal IntervalOptionsBaseModel(object element, CustomModelProvider customModelProvider) : base(element, customModelProvider) {
        }
        [PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.IntervalOptionsBase.Pattern")
#if !SL && !DXPORTABLE
        , Editor(typeof(AxisIntervalModelPatternEditor), typeof(UITypeEditor))
#endif
        ]
        public string Pattern {
            get { return IntervalOptionsBase.Pattern; }
            set { SetProperty("Pattern", value); }
        }
        [PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.IntervalOptionsBase.UnderflowValuePattern")
#if !SL && !DXPORTABLE
        , Editor(typeof(AxisUnderflowValueModelPatternEditor), typeof(UITypeEditor))
#endif
        ]
        public string UnderflowValuePattern {
            get { return IntervalOptionsBase.UnderflowValuePattern; }
            set { SetProperty("UnderflowValuePattern", value); }
        }
        [PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.IntervalOptionsBase.OverflowValuePattern")
#if !SL && !DXPORTABLE
        , Editor(typeof(AxisOverflowValueModelPatternEditor), typeof(UITypeEditor))
#endif
        ]
        public string OverflowValuePattern {
            get { return IntervalOptionsBase.OverflowValuePattern; }
            set { SetProperty("OverflowValuePattern", value); }
        }
    }
}
