/*
 * Gives RadarRangeAreaSeriesLabel a designer model of its own type but adds no properties. Kind,
 * MinValueAngle and MaxValueAngle come from RangeAreaSeriesLabelModel, whose getters read the
 * label that this constructor passes up.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.ComponentModel;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.XtraCharts.Design;

    /// <summary>
    /// A client-side representation of the 
    /// <see cref="RadarRangeAreaSeriesLabel"/> class.
    /// </summary>
    [ModelOf(typeof(RadarRangeAreaSeriesLabel))]
    [TypeConverter(typeof(RadarRangeAreaSeriesLabelTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarRangeAreaSeriesLabel")]
    public class RadarRangeAreaSeriesLabelModel : RangeAreaSeriesLabelModel {
        /// <summary>
        /// Narrows the inherited label to RadarRangeAreaSeriesLabel for code inside this model.
        /// </summary>
        protected RadarRangeAreaSeriesLabel SeriesLabel { get { return (RadarRangeAreaSeriesLabel)base.SeriesLabel; } }

        protected internal RadarRangeAreaSeriesLabelModel(RadarRangeAreaSeriesLabel seriesLabel, CustomModelProvider customModelProvider)
            : base(seriesLabel, customModelProvider) {
        }
    }
}
