/*
 * Wraps a FullStackedBarSeriesView for the chart designer on top of the stacked-bar model shown
 * alongside, and adds no properties of its own. It only narrows the wrapped view's type and
 * supplies its own localization id.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;
using System.ComponentModel;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.Utils;
namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(CYMENEX.XtraCharts.FullStackedBarSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.FullStackedBarSeriesViewTypeConverter))]
    [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnFullStackedBar", "FullStackedBarSeriesView")]
    public class FullStackedBarSeriesViewModel : CYMENEX.XtraCharts.Designer.StackedBarSeriesViewModel
    {
        /// <summary>
        /// Hides the base property with a typed cast; the cast throws InvalidCastException if the
        /// base holds any other view type.
        /// </summary>
        protected new CYMENEX.XtraCharts.FullStackedBarSeriesView SeriesView
        {
            get
            {
                return ((CYMENEX.XtraCharts.FullStackedBarSeriesView)(base.SeriesView));
            }
        }

        internal override CYMENEX.XtraCharts.Localization.ChartStringId LocalizationStringId
        {
            get
            {
                // Must match the SvnFullStackedBar id named in the class's display-name attribute.
                return CYMENEX.XtraCharts.Localization.ChartStringId.SvnFullStackedBar;
            }
        }
        
        /// <summary>
        /// Chains to the stacked-bar model's constructor, which is reachable only from this
        /// assembly or from subclasses.
        /// </summary>
        protected internal FullStackedBarSeriesViewModel(CYMENEX.XtraCharts.FullStackedBarSeriesView seriesView, CYMENEX.XtraCharts.Designer.CustomModelProvider customModelProvider) : 
                base(seriesView, customModelProvider)
        {
        }
    }
}
