namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraCharts.DataProcessingInternal;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Utils.Localization;
    using System.Drawing.Design;
    using System.ComponentModel;
    
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.Spline3DSeriesViewTypeConverter))]
    [ModelOf(typeof(Spline3DSeriesView))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSpline3D", "Spline3DSeriesView")]
    [GroupPrefix("View: ")]
    public class Spline3DSeriesViewModel : Line3DSeriesViewModel {
        protected Spline3DSeriesView SeriesView { get { return (Spline3DSeriesView)base.SeriesView; } }
        internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnSpline3D; } }
    
        [PropertyForOptions]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Spline3DSeriesView.SplineAlgorithm")]
        public SplineAlgorithm SplineAlgorithm {             get { return SeriesView.SplineAlgorithm; }
            set { SetProperty("SplineAlgorithm", value); }
        }
        [PropertyForOptions]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Spline3DSeriesView.LineTensionPercent")]
        public int LineTensionPercent {             get { return SeriesView.LineTensionPercent; }
            set { SetProperty("LineTensionPercent", value); }
        }
        protected internal Spline3DSeriesViewModel(Spline3DSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
    }
}
