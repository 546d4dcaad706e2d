/*
 * Designer model for stacked line views. It adds a narrower view type and a localized name id to
 * the line model, and it serves as the parent of the full stacked line model.
 */
namespace CYMENEX.XtraCharts.Designer
{
    using System.ComponentModel;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;

    [ModelOf(typeof(StackedLineSeriesView))]
    [GroupPrefix("View: ")]
    [TypeConverter(typeof(StackedLineSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder),"LocalizationRes","ChartStringId.SvnStackedLine","StackedLineSeriesView")]    
    public class StackedLineSeriesViewModel : LineSeriesViewModel
    {
        /// <summary>
        /// Casts to the stacked type even though the constructor accepts any line view. Reading
        /// this property therefore needs a stacked line view, or a subclass such as the full
        /// stacked one.
        /// </summary>
        protected StackedLineSeriesView SeriesView { get => (StackedLineSeriesView)base.SeriesView; }

        /// <summary>
        /// Reports the stacked line name id. The full stacked line model overrides it again.
        /// </summary>
        internal override ChartStringId LocalizationStringId { get => ChartStringId.SvnStackedLine; }

        /// <summary>
        /// Takes the wider line view type and passes it unchanged to the line model.
        /// </summary>
        protected internal StackedLineSeriesViewModel(LineSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider)
        {
        }
    }
}
