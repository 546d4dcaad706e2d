/*
 * Designer model for RangeArea3DSeriesLabel. It inherits Kind from RangeAreaSeriesLabelModel,
 * hides the angle properties behind non-browsable auto-properties, and adds a hidden Shadow slot.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.ComponentModel;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.XtraCharts.Design;

    /// <summary>
    /// A client-side representation of the 
    /// <see cref="RangeArea3DSeriesLabel"/> class.
    /// </summary>
    [ModelOf(typeof(RangeArea3DSeriesLabel))]
    [TypeConverter(typeof(RangeArea3DSeriesLabelTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeArea3DSeriesLabel")]
    public class RangeArea3DSeriesLabelModel : RangeAreaSeriesLabelModel {
        protected RangeArea3DSeriesLabel SeriesLabel { get { return (RangeArea3DSeriesLabel)base.SeriesLabel; } }

        /// <summary>
        /// These auto-properties hide the inherited angle properties, so through this type they
        /// hold their own value, starting at 0, and never touch the wrapped label.
        /// </summary>
        [Browsable(false)]
        public int MinValueAngle { get; set; }
        [Browsable(false)]
        public int MaxValueAngle { get; set; }
        /// <summary>
        /// Stays null until it is assigned.
        /// </summary>
        [Browsable(false)]
        public ShadowModel Shadow { get; set; }

        protected internal RangeArea3DSeriesLabelModel(RangeArea3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider)
            : base(seriesLabel, customModelProvider) {
        }
    }
}
