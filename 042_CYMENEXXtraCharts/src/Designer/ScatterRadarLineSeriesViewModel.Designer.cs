namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraCharts.DataProcessingInternal;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Utils.Localization;
    using System.Drawing.Design;
    using System.ComponentModel;
    
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.ScatterRadarLineSeriesViewTypeConverter))]
    [ModelOf(typeof(ScatterRadarLineSeriesView))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnScatterRadarLine", "ScatterRadarLineSeriesView")]
    [GroupPrefix("View: ")]
    public class ScatterRadarLineSeriesViewModel : RadarLineSeriesViewModel {
        protected ScatterRadarLineSeriesView SeriesView { get { return (ScatterRadarLineSeriesView)base.SeriesView; } }
        internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnScatterRadarLine; } }
    
        protected internal ScatterRadarLineSeriesViewModel(ScatterRadarLineSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
    }
}
