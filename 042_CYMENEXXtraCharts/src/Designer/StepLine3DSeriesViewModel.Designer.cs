namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraCharts.DataProcessingInternal;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Utils.Localization;
    using System.Drawing.Design;
    using System.ComponentModel;
    
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.StepLine3DSeriesViewTypeConverter))]
    [ModelOf(typeof(StepLine3DSeriesView))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStepLine3D", "StepLine3DSeriesView")]
    [GroupPrefix("View: ")]
    public class StepLine3DSeriesViewModel : Line3DSeriesViewModel {
        protected StepLine3DSeriesView SeriesView { get { return (StepLine3DSeriesView)base.SeriesView; } }
        internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnStepLine3D; } }
    
        [PropertyForOptions]
        [TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StepLine3DSeriesView.InvertedStep")]
        public bool InvertedStep {             get { return SeriesView.InvertedStep; }
            set { SetProperty("InvertedStep", value); }
        }
        protected internal StepLine3DSeriesViewModel(StepLine3DSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
    }
}
