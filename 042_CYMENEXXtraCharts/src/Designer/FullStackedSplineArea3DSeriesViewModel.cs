/*
 * Exposes a FullStackedSplineArea3DSeriesView to the chart designer as a model built on the
 * full-stacked 3D area model. It adds two spline settings. Each getter reads the wrapped view
 * directly, while each setter hands the value to the inherited SetProperty together with the
 * property's name, rather than writing to the view itself.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;
using System.ComponentModel;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.Utils;
namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(CYMENEX.XtraCharts.FullStackedSplineArea3DSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.SplineAreaFullStacked3DSeriesViewTypeConverter))]
    [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSplineAreaFullStacked3D", "FullStackedSplineArea3DSeriesView")]
    public class FullStackedSplineArea3DSeriesViewModel : CYMENEX.XtraCharts.Designer.FullStackedArea3DSeriesViewModel
    {
        /// <summary>
        /// Typed view of the base's series view; it throws InvalidCastException if the base holds a
        /// different view type.
        /// </summary>
        protected new CYMENEX.XtraCharts.FullStackedSplineArea3DSeriesView SeriesView
        {
            get
            {
                return ((CYMENEX.XtraCharts.FullStackedSplineArea3DSeriesView)(base.SeriesView));
            }
        }

        [PropertyForOptions]
        [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedSplineArea3DSeriesView.SplineAlgorithm")]
        public CYMENEX.XtraCharts.SplineAlgorithm SplineAlgorithm
        {
            get
            {
                return this.SeriesView.SplineAlgorithm;
            }
            set
            {
                // The string literal is the only tie between this setter and the property it
                // names; keep it in step with the property name when renaming.
                this.SetProperty("SplineAlgorithm", value);
            }
        }
        
        [PropertyForOptions]
        [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedSplineArea3DSeriesView.LineTensionPercent")]
        public int LineTensionPercent
        {
            get
            {
                return this.SeriesView.LineTensionPercent;
            }
            set
            {
                // Same name-string convention as SplineAlgorithm; the int is passed on here
                // without any check, so any range rule lies outside this model.
                this.SetProperty("LineTensionPercent", value);
            }
        }
        
        internal override CYMENEX.XtraCharts.Localization.ChartStringId LocalizationStringId
        {
            get
            {
                // Kept equal to the SvnSplineAreaFullStacked3D id referenced by the class's
                // display-name attribute.
                return CYMENEX.XtraCharts.Localization.ChartStringId.SvnSplineAreaFullStacked3D;
            }
        }
        
        protected internal FullStackedSplineArea3DSeriesViewModel(CYMENEX.XtraCharts.FullStackedSplineArea3DSeriesView seriesView, CYMENEX.XtraCharts.Designer.CustomModelProvider customModelProvider) : 
                base(seriesView, customModelProvider)
        {
        }
    }
}
