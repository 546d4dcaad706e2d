/*
 * Adapts a StackedBar3DSeriesView for the chart designer by reusing the 3D bar model with no added
 * properties. It narrows the view type and sets its own localization id.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;
using System.ComponentModel;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.Utils;
namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(CYMENEX.XtraCharts.StackedBar3DSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.StackedBar3DSeriesViewTypeConverter))]
    [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStackedBar3D", "StackedBar3DSeriesView")]
    public class StackedBar3DSeriesViewModel : CYMENEX.XtraCharts.Designer.Bar3DSeriesViewModel
    {
        /// <summary>
        /// The cast throws InvalidCastException if the base's view is not a stacked 3D bar view.
        /// </summary>
        protected new CYMENEX.XtraCharts.StackedBar3DSeriesView SeriesView
        {
            get
            {
                return ((CYMENEX.XtraCharts.StackedBar3DSeriesView)(base.SeriesView));
            }
        }

        internal override CYMENEX.XtraCharts.Localization.ChartStringId LocalizationStringId
        {
            get
            {
                // Same id as the SvnStackedBar3D one named in the class's display-name attribute.
                return CYMENEX.XtraCharts.Localization.ChartStringId.SvnStackedBar3D;
            }
        }
        
        /// <summary>
        /// Reachable only from this assembly or from subclasses.
        /// </summary>
        protected internal StackedBar3DSeriesViewModel(CYMENEX.XtraCharts.StackedBar3DSeriesView seriesView, CYMENEX.XtraCharts.Designer.CustomModelProvider customModelProvider) : 
                base(seriesView, customModelProvider)
        {
        }
    }
}
