/*
 * Wraps a StackedBarSeriesView for the chart designer on the plain bar model. It is also the base
 * of the full-stacked bar model, which narrows SeriesView and LocalizationStringId again in turn.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;
using System.ComponentModel;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.Utils;
namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(CYMENEX.XtraCharts.StackedBarSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.StackedBarSeriesViewTypeConverter))]
    [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStackedBar", "StackedBarSeriesView")]
    public class StackedBarSeriesViewModel : CYMENEX.XtraCharts.Designer.BarSeriesViewModel
    {
        /// <summary>
        /// Hidden again by the full-stacked subclass; here the cast requires a stacked bar view or
        /// throws InvalidCastException.
        /// </summary>
        protected new CYMENEX.XtraCharts.StackedBarSeriesView SeriesView
        {
            get
            {
                return ((CYMENEX.XtraCharts.StackedBarSeriesView)(base.SeriesView));
            }
        }

        /// <summary>
        /// Overridden by the full-stacked subclass with its own id.
        /// </summary>
        internal override CYMENEX.XtraCharts.Localization.ChartStringId LocalizationStringId
        {
            get
            {
                return CYMENEX.XtraCharts.Localization.ChartStringId.SvnStackedBar;
            }
        }
        
        /// <summary>
        /// The full-stacked model's constructor chains here.
        /// </summary>
        protected internal StackedBarSeriesViewModel(CYMENEX.XtraCharts.StackedBarSeriesView seriesView, CYMENEX.XtraCharts.Designer.CustomModelProvider customModelProvider) : 
                base(seriesView, customModelProvider)
        {
        }
    }
}
