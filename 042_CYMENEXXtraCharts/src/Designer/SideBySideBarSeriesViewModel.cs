/*
 * Exposes a SideBySideBarSeriesView to the chart designer as a bar model with three extra spacing
 * and width options, mirroring the 3D side-by-side model. Getters read the wrapped view's current
 * values. Setters route each new value, with the property's name as a string, through the
 * inherited SetProperty instead of assigning the view. The stacked-bar model beside it derives
 * from the same bar base but adds no such properties.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;
using System.ComponentModel;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.Utils;
namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(CYMENEX.XtraCharts.SideBySideBarSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.SideBySideBarSeriesViewTypeConverter))]
    [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSideBySideBar", "SideBySideBarSeriesView")]
    public class SideBySideBarSeriesViewModel : CYMENEX.XtraCharts.Designer.BarSeriesViewModel
    {
        /// <summary>
        /// Typed access to the base's series view; the cast fails with InvalidCastException if
        /// another view type is held.
        /// </summary>
        protected new CYMENEX.XtraCharts.SideBySideBarSeriesView SeriesView
        {
            get
            {
                return ((CYMENEX.XtraCharts.SideBySideBarSeriesView)(base.SeriesView));
            }
        }
        
        [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideBarSeriesView.BarDistance")]
        public double BarDistance
        {
            get
            {
                return this.SeriesView.BarDistance;
            }
            set
            {
                // The property name literal must stay identical to the property it sets.
                this.SetProperty("BarDistance", value);
            }
        }
        
        [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideBarSeriesView.BarDistanceFixed")]
        public int BarDistanceFixed
        {
            get
            {
                return this.SeriesView.BarDistanceFixed;
            }
            set
            {
                // The integer is not validated here before being passed on.
                this.SetProperty("BarDistanceFixed", value);
            }
        }
        
        /// <summary>
        /// Its BooleanTypeConverter controls how the flag is displayed and parsed in a property
        /// grid.
        /// </summary>
        [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideBarSeriesView.EqualBarWidth")]
        [TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter))]
        public bool EqualBarWidth
        {
            get
            {
                return this.SeriesView.EqualBarWidth;
            }
            set
            {
                this.SetProperty("EqualBarWidth", value);
            }
        }
        
        internal override CYMENEX.XtraCharts.Localization.ChartStringId LocalizationStringId
        {
            get
            {
                // Must agree with the SvnSideBySideBar id in the class attribute.
                return CYMENEX.XtraCharts.Localization.ChartStringId.SvnSideBySideBar;
            }
        }
        
        protected internal SideBySideBarSeriesViewModel(CYMENEX.XtraCharts.SideBySideBarSeriesView seriesView, CYMENEX.XtraCharts.Designer.CustomModelProvider customModelProvider) : 
                base(seriesView, customModelProvider)
        {
        }
    }
}
