/*
 * Wraps a PointSeriesLabel for the chart designer and exposes its Angle and Position. Each getter
 * reads the wrapped label directly. Each setter passes the property name and the new value to the
 * inherited SetProperty instead of assigning to the label. The constructor hands the label to the
 * base model, and this class reads it back through a typed cast.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.ComponentModel;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.XtraCharts.Design;

    /// <summary>
    /// A client-side representation of the 
    /// <see cref="PointSeriesLabel"/> class.
    /// </summary>
    [ModelOf(typeof(PointSeriesLabel))]
    [TypeConverter(typeof(PointSeriesLabelTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PointSeriesLabel")]
    public class PointSeriesLabelModel : SeriesLabelBaseModel {
        /// <summary>
        /// Casts the base model's label to PointSeriesLabel. The cast holds because the constructor
        /// passes the base a PointSeriesLabel; it would throw InvalidCastException if the base held
        /// another type.
        /// </summary>
        protected PointSeriesLabel SeriesLabel { get { return (PointSeriesLabel)base.SeriesLabel; } }

        [
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PointSeriesLabel.Angle"),
        ]
        public int Angle {
            get { return SeriesLabel.Angle; }
            set { SetProperty("Angle", value); }
        }
        [
        LocalizableCategory(DesignerCategories.Behavior),
        PropertyForOptions,
        DependentUpon("LabelsVisibility"),
        DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.PointSeriesLabel.Position"),
        ]
        public PointLabelPosition Position {
            get { return SeriesLabel.Position; }
            set { SetProperty("Position", value); }
        }
        protected internal PointSeriesLabelModel(PointSeriesLabel seriesLabel, CustomModelProvider customModelProvider)
            : base(seriesLabel, customModelProvider) {
        }
    }
}
