/*
 * Designer-side models that expose a chart's scale options as editable properties. Each getter
 * reads straight from the wrapped options object, and each setter passes the property's name and
 * new value to SetProperty instead of writing to the options directly. The numeric model also owns
 * a child model for its interval options. Update rebuilds that child and then refreshes the
 * Children list, so the model tree follows the current options object.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Design;

namespace CYMENEX.XtraCharts.Designer {
    [
    ModelOf(typeof(ScaleOptionsBase))
    ]
    public abstract class ScaleOptionsBaseModel : ScaleGridOptionsBaseModel {
        /// <summary>
        /// Casts ChartElement again on every access, so an element that is not a ScaleOptionsBase
        /// throws InvalidCastException here rather than at construction.
        /// </summary>
        protected ScaleOptionsBase ScaleOptions { get { return (ScaleOptionsBase)ChartElement; } }

        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), 
            "CYMENEX.XtraCharts.ScaleOptionsBase.ScaleMode")
        ]
        public ScaleMode ScaleMode {
            get { return ScaleOptions.ScaleMode; }
            // The string must match the property name exactly, so renaming a property means
            // updating its literal as well.
            set { SetProperty("ScaleMode", value); }
        }

        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), 
            "CYMENEX.XtraCharts.ScaleOptionsBase.ProcessMissingPoints")
        ]
        public ProcessMissingPointsMode ProcessMissingPoints {
            get { return ScaleOptions.ProcessMissingPoints; }
            set { SetProperty("ProcessMissingPoints", value); }
        }

        protected internal ScaleOptionsBaseModel(ScaleOptionsBase scaleOptions,
                                                 CustomModelProvider customModelProvider) :
                                                 base(scaleOptions, customModelProvider) {
        }
    }

    [
    ModelOf(typeof(NumericScaleOptions)),
    TypeConverter(typeof(NumericScaleOptionsTypeConverter)),
    DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.NumericScaleOptions")
    ]
    public class NumericScaleOptionsModel : ScaleOptionsBaseModel {
        /// <summary>
        /// Hides the base accessor with a narrower cast. The constructor accepts any
        /// ScaleOptionsBase, so passing another subclass only fails with InvalidCastException once
        /// a numeric property is read.
        /// </summary>
        protected new NumericScaleOptions ScaleOptions { get { return (NumericScaleOptions)base.ScaleOptions; } }

        /// <summary>
        /// Stays null until the first Update and is replaced with a new instance on each Update.
        /// </summary>
        NumericIntervalOptionsModel NumericIntervalOptionsModel;

        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), 
            "CYMENEX.XtraCharts.NumericScaleOptions.MeasureUnit")
        ]
        public NumericMeasureUnit MeasureUnit {
            get { return ScaleOptions.MeasureUnit; }
            set { SetProperty("MeasureUnit", value); }
        }

        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), 
            "CYMENEX.XtraCharts.NumericScaleOptions.GridAlignment")
        ]
        public NumericGridAlignment GridAlignment {
            get { return ScaleOptions.GridAlignment; }
            set { SetProperty("GridAlignment", value); }
        }

        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), 
            "CYMENEX.XtraCharts.NumericScaleOptions.CustomGridAlignment")
        ]
        public double CustomGridAlignment {
            get { return ScaleOptions.CustomGridAlignment; }
            set { SetProperty("CustomGridAlignment", value); }
        }

        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), 
            "CYMENEX.XtraCharts.NumericScaleOptions.CustomMeasureUnit")
        ]
        public double CustomMeasureUnit {
            get { return ScaleOptions.CustomMeasureUnit; }
            set { SetProperty("CustomMeasureUnit", value); }
        }

        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), 
            "CYMENEX.XtraCharts.NumericScaleOptions.GridAlignmentStartPoint")
        ]
        public NumericStartPoint GridAlignmentStartPoint {
            get { return ScaleOptions.GridAlignmentStartPoint; }
            set { SetProperty("GridAlignmentStartPoint", value); }
        }

        /// <summary>
        /// Read-only because the interval settings are edited through the child model itself. It
        /// returns null if read before Update has run.
        /// </summary>
        [
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), 
            "CYMENEX.XtraCharts.NumericScaleOptions.IntervalOptions")
        ]
        public NumericIntervalOptionsModel IntervalOptions { get { return NumericIntervalOptionsModel; } }

        protected internal NumericScaleOptionsModel(ScaleOptionsBase scaleOptions,
                                                    CustomModelProvider customModelProvider) :
                                                    base(scaleOptions, customModelProvider) {
        }
        /// <summary>
        /// Base children come first and the interval model is appended last. The null check covers
        /// a call made before any Update.
        /// </summary>
        internal override void AddChildren() {
            base.AddChildren();
            if (NumericIntervalOptionsModel != null) Children.Add(NumericIntervalOptionsModel);
        }
        internal override void Update() {
            // Must run before ClearChildren and AddChildren. Otherwise AddChildren would add the
            // previous child model, or none on the first pass, instead of the one built for the
            // current IntervalOptions.
            NumericIntervalOptionsModel =
                CreateModelItem<NumericIntervalOptionsModel>(ScaleOptions.IntervalOptions);
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
