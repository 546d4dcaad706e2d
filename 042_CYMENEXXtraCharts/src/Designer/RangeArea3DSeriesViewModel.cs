/*
 * Adapts a RangeArea3DSeriesView for the chart designer by reusing the 3D area model unchanged. It
 * only narrows the wrapped view's type and gives its own localization id.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;
using System.ComponentModel;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.Utils;
namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(CYMENEX.XtraCharts.RangeArea3DSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.RangeArea3DSeriesViewTypeConverter))]
    [DXDisplayName(typeof(CYMENEX.XtraCharts.Wizard.Sources.XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnRangeArea3D", "RangeArea3DSeriesView")]
    public class RangeArea3DSeriesViewModel : CYMENEX.XtraCharts.Designer.Area3DSeriesViewModel
    {
        /// <summary>
        /// Casts the base's view to the range-area type; a mismatched view type throws
        /// InvalidCastException.
        /// </summary>
        protected new CYMENEX.XtraCharts.RangeArea3DSeriesView SeriesView
        {
            get
            {
                return ((CYMENEX.XtraCharts.RangeArea3DSeriesView)(base.SeriesView));
            }
        }

        internal override CYMENEX.XtraCharts.Localization.ChartStringId LocalizationStringId
        {
            get
            {
                // Kept equal to the SvnRangeArea3D id referenced by the class's display-name
                // attribute.
                return CYMENEX.XtraCharts.Localization.ChartStringId.SvnRangeArea3D;
            }
        }
        
        /// <summary>
        /// Accessible only within the assembly or to subclasses.
        /// </summary>
        protected internal RangeArea3DSeriesViewModel(CYMENEX.XtraCharts.RangeArea3DSeriesView seriesView, CYMENEX.XtraCharts.Designer.CustomModelProvider customModelProvider) : 
                base(seriesView, customModelProvider)
        {
        }
    }
}
