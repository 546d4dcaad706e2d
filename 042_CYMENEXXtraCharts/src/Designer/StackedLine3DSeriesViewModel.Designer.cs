namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraCharts.DataProcessingInternal;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Utils.Localization;
    using System.Drawing.Design;
    using System.ComponentModel;
    
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.StackedLine3DSeriesViewTypeConverter))]
    [ModelOf(typeof(StackedLine3DSeriesView))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStackedLine3D", "StackedLine3DSeriesView")]
    [GroupPrefix("View: ")]
    public class StackedLine3DSeriesViewModel : Line3DSeriesViewModel {
        protected StackedLine3DSeriesView SeriesView { get { return (StackedLine3DSeriesView)base.SeriesView; } }
        internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnStackedLine3D; } }
    
        protected internal StackedLine3DSeriesViewModel(StackedLine3DSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
    }
}
