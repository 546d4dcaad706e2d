namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraCharts.DataProcessingInternal;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Utils.Localization;
    using System.Drawing.Design;
    using System.ComponentModel;
    
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.SwiftPointSeriesViewTypeConverter))]
    [ModelOf(typeof(SwiftPointSeriesView))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSwiftPoint", "SwiftPointSeriesView")]
    [GroupPrefix("View: ")]
    public class SwiftPointSeriesViewModel : SwiftPlotSeriesViewBaseModel {
        SimpleMarkerModel marker;
        protected SwiftPointSeriesView SeriesView { get { return (SwiftPointSeriesView)base.SeriesView; } }
        internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnSwiftPoint; } }
    
        [PropertyForOptions]
        [AllocateToGroup("Marker Options")]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SwiftPointSeriesView.PointMarkerOptions")]
        public SimpleMarkerModel PointMarkerOptions {             get { return marker; }
        }
        protected internal SwiftPointSeriesViewModel(SwiftPointSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
    
        internal override void AddChildren() {
            if (marker != null)
                Children.Add(marker);
            base.AddChildren();
        }
        internal override  void Update() {
            marker = CreateModelItem<SimpleMarkerModel>(SeriesView.PointMarkerOptions);
            ClearChildren(); AddChildren(); base.Update();
        }
    }
}
