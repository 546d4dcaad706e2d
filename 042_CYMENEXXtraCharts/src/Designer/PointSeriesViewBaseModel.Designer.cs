namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraCharts.DataProcessingInternal;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Utils.Localization;
    using System.Drawing.Design;
    using System.ComponentModel;
    
    [ModelOf(typeof(PointSeriesViewBase))]
    public abstract class PointSeriesViewBaseModel : ColorEachSupportSeriesViewBaseModel {
        XYMarkerAnimationBaseModel seriesPointAnimationModel;
        protected PointSeriesViewBase SeriesView { get { return (PointSeriesViewBase)base.SeriesView; } }
    
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PointSeriesViewBase.SeriesPointAnimation")]
        [Editor(typeof(XYMarkerAnimationModelPickerEditor), typeof(UITypeEditor))]
        public XYMarkerAnimationBaseModel SeriesPointAnimation {             get { return seriesPointAnimationModel; }
            set { SetProperty("SeriesPointAnimation", value); }
        }
        protected internal PointSeriesViewBaseModel(PointSeriesViewBase seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
    
        internal override void AddChildren() {
            if (seriesPointAnimationModel != null)
                Children.Add(seriesPointAnimationModel);
            base.AddChildren();
        }
        internal override void Update() {
            seriesPointAnimationModel = CreateModelItem<XYMarkerAnimationBaseModel>(SeriesView.SeriesPointAnimation);
            ClearChildren(); AddChildren(); base.Update();
        }
    }
}
