namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraCharts.DataProcessingInternal;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Utils.Localization;
    using System.Drawing.Design;
    using System.ComponentModel;
    
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.FullStackedLine3DSeriesViewTypeConverter))]
    [ModelOf(typeof(FullStackedLine3DSeriesView))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnFullStackedLine3D", "FullStackedLine3DSeriesView")]
    [GroupPrefix("View: ")]
    public class FullStackedLine3DSeriesViewModel : StackedLine3DSeriesViewModel {
        protected FullStackedLine3DSeriesView SeriesView { get { return (FullStackedLine3DSeriesView)base.SeriesView; } }
        internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnFullStackedLine3D; } }
    
        protected internal FullStackedLine3DSeriesViewModel(FullStackedLine3DSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
    }
}
