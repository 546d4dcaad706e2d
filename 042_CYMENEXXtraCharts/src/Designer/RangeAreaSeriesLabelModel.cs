/*
 * Wraps a RangeAreaSeriesLabel for the designer and exposes Kind and the two value angles. Each
 * getter reads the wrapped label directly, while each setter passes the property name and value to
 * the inherited SetProperty instead of assigning to the label. The radar and 3D label models
 * derive from this class and reuse these properties.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.ComponentModel;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.XtraCharts.Design;

    /// <summary>
    /// A client-side representation of the 
    /// <see cref="RangeAreaSeriesLabel"/> class.
    /// </summary>
    [ModelOf(typeof(RangeAreaSeriesLabel))]
    [TypeConverter(typeof(RangeAreaSeriesLabelTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeAreaSeriesLabel")]
    public class RangeAreaSeriesLabelModel : SeriesLabelBaseModel {
        /// <summary>
        /// Typed view of the base label. The constructor only accepts a RangeAreaSeriesLabel, so
        /// this cast holds for models built through it, including the derived ones.
        /// </summary>
        protected RangeAreaSeriesLabel SeriesLabel { get { return (RangeAreaSeriesLabel)base.SeriesLabel; } }

        [
        LocalizableCategory(DesignerCategories.Behavior),
        PropertyForOptions,
        DependentUpon("LabelsVisibility"),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeAreaSeriesLabel.Kind"),
        ]
        public RangeAreaLabelKind Kind {
            get { return SeriesLabel.Kind; }
            // The property name is a string literal, so renaming Kind leaves this argument
            // unchanged. The same holds for the angle setters below.
            set { SetProperty("Kind", value); }
        }
        [
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeAreaSeriesLabel.MinValueAngle"),
        ]
        public int MinValueAngle {
            get { return SeriesLabel.MinValueAngle; }
            set { SetProperty("MinValueAngle", value); }
        }
        [
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeAreaSeriesLabel.MaxValueAngle"),
        ]
        public int MaxValueAngle {
            get { return SeriesLabel.MaxValueAngle; }
            set { SetProperty("MaxValueAngle", value); }
        }
        protected internal RangeAreaSeriesLabelModel(RangeAreaSeriesLabel seriesLabel, CustomModelProvider customModelProvider)
            : base(seriesLabel, customModelProvider) {
        }
    }
}
