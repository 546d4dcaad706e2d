/*
 * Designer model for full stacked line views. It adds nothing to the stacked line model except a
 * narrower view type and its own localized name id.
 */
namespace CYMENEX.XtraCharts.Designer
{
    using System.ComponentModel;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;

    [ModelOf(typeof(FullStackedLineSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(FullStackedLineSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder),"LocalizationRes", "ChartStringId.SvnFullStackedLine", "FullStackedLineSeriesView")]
    public class FullStackedLineSeriesViewModel : StackedLineSeriesViewModel
    {
        /// <summary>
        /// Hides the inherited property with the full stacked type. The cast throws for any other
        /// view.
        /// </summary>
        protected FullStackedLineSeriesView SeriesView { get => (FullStackedLineSeriesView)base.SeriesView; }

        /// <summary>
        /// Replaces the stacked line id inherited from the parent model, so this model reports the
        /// full stacked line name.
        /// </summary>
        internal override ChartStringId LocalizationStringId { get => ChartStringId.SvnFullStackedLine; }

        protected internal FullStackedLineSeriesViewModel(FullStackedLineSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider)
        {
        }
    }
}
