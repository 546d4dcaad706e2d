/*
 * Exposes a SideBySideBar3DSeriesView to the chart designer on top of the 3D bar model, adding
 * three spacing and width options. Reads go straight to the wrapped view. Writes pass through the
 * inherited SetProperty with the property's name as a string, so this class never assigns the view
 * directly. The same three properties appear in the 2D side-by-side model.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;
using System.ComponentModel;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.Utils;
namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(CYMENEX.XtraCharts.SideBySideBar3DSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.SideBySideBar3DSeriesViewTypeConverter))]
    [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSideBySideBar3D", "SideBySideBar3DSeriesView")]
    public class SideBySideBar3DSeriesViewModel : CYMENEX.XtraCharts.Designer.Bar3DSeriesViewModel
    {
        /// <summary>
        /// Narrowing cast of the base's view; any other view type throws InvalidCastException.
        /// </summary>
        protected new CYMENEX.XtraCharts.SideBySideBar3DSeriesView SeriesView
        {
            get
            {
                return ((CYMENEX.XtraCharts.SideBySideBar3DSeriesView)(base.SeriesView));
            }
        }
        
        [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideBar3DSeriesView.BarDistance")]
        public double BarDistance
        {
            get
            {
                return this.SeriesView.BarDistance;
            }
            set
            {
                // The literal names the target property; a rename that misses it leaves the setter
                // pointing at the old name.
                this.SetProperty("BarDistance", value);
            }
        }
        
        [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideBar3DSeriesView.BarDistanceFixed")]
        public int BarDistanceFixed
        {
            get
            {
                return this.SeriesView.BarDistanceFixed;
            }
            set
            {
                // The value goes to SetProperty without a range check in this class.
                this.SetProperty("BarDistanceFixed", value);
            }
        }
        
        /// <summary>
        /// The BooleanTypeConverter attribute below decides how this flag is shown and parsed in a
        /// property grid.
        /// </summary>
        [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideBar3DSeriesView.EqualBarWidth")]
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
                // Matches the SvnSideBySideBar3D id in the class's display-name attribute.
                return CYMENEX.XtraCharts.Localization.ChartStringId.SvnSideBySideBar3D;
            }
        }
        
        protected internal SideBySideBar3DSeriesViewModel(CYMENEX.XtraCharts.SideBySideBar3DSeriesView seriesView, CYMENEX.XtraCharts.Designer.CustomModelProvider customModelProvider) : 
                base(seriesView, customModelProvider)
        {
        }
    }
}
