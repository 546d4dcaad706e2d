/*
 * Designer model for scatter line views. It reuses the line view model and changes only the view
 * type it casts to and the localized name id it reports.
 */
namespace CYMENEX.XtraCharts.Designer
{
    using System.ComponentModel;
    using CYMENEX.Utils.Design;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;

    [ModelOf(typeof(ScatterLineSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(ScatterLineSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder),"LocalizationRes", "ChartStringId.SvnScatterLine", "ScatterLineSeriesView")]    
    public class ScatterLineSeriesViewModel : LineSeriesViewModel
    {
        /// <summary>
        /// Casts the stored view to the scatter line type. The cast throws if the model wraps a
        /// different view.
        /// </summary>
        protected ScatterLineSeriesView SeriesView { get => (ScatterLineSeriesView)base.SeriesView; }

        /// <summary>
        /// Supplies the scatter line name id in place of the one from the line model.
        /// </summary>
        internal override ChartStringId LocalizationStringId { get => ChartStringId.SvnScatterLine; }

        protected internal ScatterLineSeriesViewModel(ScatterLineSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider)
        {
        }

    }
}
