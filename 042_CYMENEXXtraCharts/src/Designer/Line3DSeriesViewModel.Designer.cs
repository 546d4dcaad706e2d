namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraCharts.DataProcessingInternal;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Utils.Localization;
    using System.Drawing.Design;
    using System.ComponentModel;
    
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.Line3DSeriesViewTypeConverter))]
    [ModelOf(typeof(Line3DSeriesView))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnLine3D", "Line3DSeriesView")]
    [GroupPrefix("View: ")]
    public class Line3DSeriesViewModel : XYDiagram3DSeriesViewBaseModel {
        protected Line3DSeriesView SeriesView { get { return (Line3DSeriesView)base.SeriesView; } }
        internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnLine3D; } }
    
        [PropertyForOptions]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Line3DSeriesView.LineThickness")]
        public int LineThickness {             get { return SeriesView.LineThickness; }
            set { SetProperty("LineThickness", value); }
        }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Line3DSeriesView.LineWidth")]
        public double LineWidth {             get { return SeriesView.LineWidth; }
            set { SetProperty("LineWidth", value); }
        }
        protected internal Line3DSeriesViewModel(Line3DSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
    }
}
