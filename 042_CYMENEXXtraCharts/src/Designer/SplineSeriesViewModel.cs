/*
 * Designer model for spline views. It extends the line view model with the spline algorithm and
 * line tension options, reading each from the view and writing each through SetProperty.
 */
namespace CYMENEX.XtraCharts.Designer
{
    using System.ComponentModel;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;

    [ModelOf(typeof(SplineSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(SplineSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder),"LocalizationRes", "ChartStringId.SvnSpline", "SplineSeriesView")]    
    public class SplineSeriesViewModel : LineSeriesViewModel
    {
        /// <summary>
        /// Casts to the spline type. Both new properties read through this cast, so the wrapped
        /// view must be a spline view.
        /// </summary>
        protected SplineSeriesView SeriesView { get => (SplineSeriesView)base.SeriesView; }

        /// <summary>
        /// Reports the spline name id instead of the line model's.
        /// </summary>
        internal override ChartStringId LocalizationStringId { get => ChartStringId.SvnSpline; }

        [PropertyForOptions]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SplineSeriesView.SplineAlgorithm")]
        public SplineAlgorithm SplineAlgorithm
        {
            get { return SeriesView.SplineAlgorithm; }
            // The string given to SetProperty matches the property name. Renaming one without the
            // other would break the write.
            set { SetProperty("SplineAlgorithm", value); }
        }

        [PropertyForOptions]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SplineSeriesView.LineTensionPercent")]
        public int LineTensionPercent
        {
            get { return SeriesView.LineTensionPercent; }
            // The value is passed on unchanged. Any range limits on the percentage are not applied
            // in this model.
            set { SetProperty("LineTensionPercent", value); }
        }

        protected internal SplineSeriesViewModel(SplineSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider)
        {
        }
    }
}
