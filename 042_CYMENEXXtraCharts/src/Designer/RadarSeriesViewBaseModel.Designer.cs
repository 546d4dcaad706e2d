namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraCharts.DataProcessingInternal;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Utils.Localization;
    using System.Drawing.Design;
    using System.ComponentModel;
    
    [ModelOf(typeof(RadarSeriesViewBase))]
    public abstract class RadarSeriesViewBaseModel : SeriesViewBaseModel {
        ShadowModel shadowModel;
        CircularMarkerAnimationBaseModel seriesPointAnimationModel;
        protected RadarSeriesViewBase SeriesView { get { return (RadarSeriesViewBase)base.SeriesView; } }
    
        [PropertyForOptions]
        [TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarSeriesViewBase.ColorEach")]
        public bool ColorEach {             get { return SeriesView.ColorEach; }
            set { SetProperty("ColorEach", value); }
        }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarSeriesViewBase.Shadow")]
        public ShadowModel Shadow {             get { return shadowModel; }
        }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarSeriesViewBase.SeriesPointAnimation")]
        [Editor(typeof(CircularMarkerAnimationModelPickerEditor), typeof(UITypeEditor))]
        public CircularMarkerAnimationBaseModel SeriesPointAnimation {             get { return seriesPointAnimationModel; }
            set { SetProperty("SeriesPointAnimation", value); }
        }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarSeriesViewBase.AggregateFunction")]
        public SeriesAggregateFunction AggregateFunction {             get { return SeriesView.AggregateFunction; }
            set { SetProperty("AggregateFunction", value); }
        }
        protected internal RadarSeriesViewBaseModel(RadarSeriesViewBase seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
    
        internal override void AddChildren() {
            if (shadowModel != null)
                Children.Add(shadowModel);
            if (seriesPointAnimationModel != null)
                Children.Add(seriesPointAnimationModel);
            base.AddChildren();
        }
        internal override void Update() {
            shadowModel = CreateModelItem<ShadowModel>(SeriesView.Shadow);
            seriesPointAnimationModel = CreateModelItem<CircularMarkerAnimationBaseModel>(SeriesView.SeriesPointAnimation);
            ClearChildren(); AddChildren(); base.Update();
        }
    }
}
