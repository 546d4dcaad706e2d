/*
 * Designer model for step line views. It adds two boolean options, the step direction and
 * crosshair snapping, each read from the view and written through SetProperty by name.
 */
namespace CYMENEX.XtraCharts.Designer
{
    using System.ComponentModel;
    using CYMENEX.Utils.Design;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;

    [ModelOf(typeof(StepLineSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(StepLineSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder),"LocalizationRes","ChartStringId.SvnStepLine","StepLineSeriesView")]    
    public class StepLineSeriesViewModel : LineSeriesViewModel
    {
        /// <summary>
        /// Casts to the step line type that both properties read from. The cast throws for any
        /// other view.
        /// </summary>
        protected StepLineSeriesView SeriesView { get => (StepLineSeriesView)base.SeriesView; }

        /// <summary>
        /// Reports the step line name id instead of the line model's.
        /// </summary>
        internal override ChartStringId LocalizationStringId { get => ChartStringId.SvnStepLine; }

        [PropertyForOptions]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StepLineSeriesView.InvertedStep")]
        public bool InvertedStep
        {
            get { return SeriesView.InvertedStep; }
            // Writes go through SetProperty with the property name as a string. That string must
            // stay equal to the property name.
            set { SetProperty("InvertedStep", value); }
        }

        /// <summary>
        /// Unlike InvertedStep, this property has no PropertyForOptions attribute. It shares the
        /// same boolean converter and the same read and write pattern.
        /// </summary>
        [TypeConverter(typeof(BooleanTypeConverter))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StepLineSeriesView.SnapCrosshairToActualStep")]
        public bool SnapCrosshairToActualStep
        {
            get { return SeriesView.SnapCrosshairToActualStep; }
            set { SetProperty("SnapCrosshairToActualStep", value); }
        }

        protected internal StepLineSeriesViewModel(StepLineSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider)
        {
        }
    }
}
