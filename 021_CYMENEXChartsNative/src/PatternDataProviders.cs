/*
 * Resolves one pattern constant (such as "A", "V" or "HINT") against a context object and turns
 * the result into text. A caller assigns Context, typically after CheckContext has accepted the
 * object, and then calls TryGetText. TryGetText asks the subclass's TryGetValue for a raw value
 * and formats it. Each subclass reads one kind of context: series, refined or source points,
 * values sources, axis intervals, legend ranges, 3D projections or crosshair indicator points.
 * HeatmapRangeStopCore and UnitItemData carry the range stops that the unit-range legend provider
 * converts between absolute values and fractions.
 */
using System;
using System.Linq;
namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Base for every provider. The context is held in a private field and can only be changed
    /// through the Context setter, which routes through SetContext so subclasses can replace the
    /// object before it is stored.
    /// </summary>
    public abstract class PatternDataProvider {
        /// <summary>
        /// Returns false when no value can be produced at all. Returning true with a null value is
        /// allowed and yields empty text.
        /// </summary>
        protected abstract bool TryGetValue(out object value);
        /// <summary>
        /// Reports whether this provider can read the given object. Nothing in the base class calls
        /// it, so a caller has to check before assigning Context.
        /// </summary>
        public abstract bool CheckContext(object value);
        public object Context {
            get { return context; }
            set { SetContext(value); }
        }
        /// <summary>
        /// Stores the new context only when it is a different reference.
        /// DataSourcePatternDataProvider overrides this to convert a RefinedPoint into its series
        /// point before calling this base version.
        /// </summary>
        protected virtual void SetContext(object value) {
            if (context != value)
                context = value;
        }
        object context = null;
        /// <summary>
        /// text starts as empty, so it is empty both on failure and when the value is null. The
        /// bool result reflects only TryGetValue, not whether any text was produced.
        /// </summary>
        public bool TryGetText(string format, out string text) {
            text = string.Empty;
            object value;
            if (TryGetValue(out value)) {
                if (value != null) {
                    // A non-empty format string is applied through PatternUtils.Format. A null or
                    // empty format falls back to FormatUtils.ToString on the raw value.
                    if (!string.IsNullOrEmpty(format))
                        text = PatternUtils.Format(value, format);
                    else
                        text = FormatUtils.ToString(value);
                }
                // Reached for a null value as well, so the caller sees success with empty text.
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Reads from an ISeries context. The Series property is a hard cast, so it relies on
    /// CheckContext having accepted the object.
    /// </summary>
    public class SeriesPatternDataProvider : PatternDataProvider {
        readonly string patternConstant;
        ISeries Series { get { return (ISeries)Context; } }
        public SeriesPatternDataProvider(string patternConstant) {
            this.patternConstant = patternConstant;
        }
        protected override bool TryGetValue(out object value) {
            if (Context != null) {
                // "G" yields the series group, but only when the series view implements
                // ISupportSeriesGroups; otherwise it yields null. Every other constant yields the
                // series name.
                if (patternConstant == "G") {
                    ISupportSeriesGroups supportGroups = Series.SeriesView as ISupportSeriesGroups;
                    value = supportGroups != null ? supportGroups.SeriesGroup : null;
                }
                else
                    value = Series.Name;
            }
            else
                value = null;
            // Succeeds even without a context, giving a null value and therefore empty text.
            return true;
        }
        public override bool CheckContext(object value) {
            return value is ISeries;
        }
    }

    /// <summary>
    /// Reads from a RefinedPoint context. Most values come from its series point; the tooltip hint
    /// and pie-specific values come from the refined point itself.
    /// </summary>
    public class SimplePointPatternDataProvider : PatternDataProvider {
        protected RefinedPoint RefinedPoint { get { return Context as RefinedPoint; } }
        readonly string patternConstant;
        readonly ISeriesPointEnsurer seriesPointEnsurer;
        public SimplePointPatternDataProvider(string patternConstant, ISeriesPointEnsurer seriesPointEnsurer) {
            this.patternConstant = patternConstant;
            this.seriesPointEnsurer = seriesPointEnsurer;
        }
        /// <summary>
        /// Uses the refined point's own series point when it has one. Otherwise it asks the ensurer
        /// to supply one for that refined point.
        /// </summary>
        ISeriesPoint GetSeriesPoint() {
            ISeriesPoint seriesPoint = RefinedPoint.SeriesPoint;
            if (seriesPoint == null)
                seriesPoint = seriesPointEnsurer.Ensure(RefinedPoint);
            return seriesPoint;
        }
        object GetArgument() {
            ISeriesPoint seriesPoint = GetSeriesPoint();
            return seriesPoint.ArgumentX.UserArgument;
        }
        /// <summary>
        /// Chooses the value array that matches the point's value scale type and always takes index
        /// 0. DateTime and TimeSpan scales have their own arrays; any other scale reads the
        /// numerical array.
        /// </summary>
        object GetValue() {
            ISeriesPoint seriesPoint = GetSeriesPoint();
            switch (seriesPoint.Values.ValueScaleType) {
                case Scale.DateTime:
                    return seriesPoint.Values.DateTimeValues[0];
                case Scale.TimeSpan:
                    return seriesPoint.Values.TimeSpanValues[0];
                default:
                    return seriesPoint.Values.NumericalValues[0];
            }
        }
        /// <summary>
        /// Unknown constants give null, which TryGetText turns into empty text with a true result.
        /// </summary>
        object GetValueFormRefinedPoint() {
            switch(patternConstant) {
                case "A":
                    return GetArgument();
                case "V":
                    return GetValue();
                case "VP":
                    return GetPercentValue();
                case "HINT":
                    return RefinedPoint.ToolTipHint;
                case "TV":
                    // "TV" and the default GetPercentValue cast the refined point to IPiePoint, so
                    // they assume a pie point is in context.
                    return ((IPiePoint)RefinedPoint).TotalValue;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Virtual so that a point type can supply its own percentage. The funnel subclass
        /// overrides it.
        /// </summary>
        protected virtual object GetPercentValue() {
            return ((IPiePoint)RefinedPoint).NormalizedValue;
        }
        /// <summary>
        /// Returns true whether or not a refined point is present.
        /// </summary>
        protected override bool TryGetValue(out object value) {
            if (RefinedPoint != null)
                value = GetValueFormRefinedPoint();
            else
                value = null;
            return true;
        }
        public override bool CheckContext(object value) {
            return value is RefinedPoint;
        }
    }

    /// <summary>
    /// Same lookups as the simple provider, except that "VP" reads the funnel point's normalized
    /// value.
    /// </summary>
    public class FunnelPointPatternDataProvider : SimplePointPatternDataProvider {
        public FunnelPointPatternDataProvider(string patternConstant, ISeriesPointEnsurer seriesPointEnsurer)
            : base(patternConstant, seriesPointEnsurer) { }
        protected override object GetPercentValue() {
            double normalizedValue = ((IFunnelPoint)RefinedPoint).NormalizedValue;
            // A NaN normalized value becomes 0.0, so the label shows zero rather than NaN.
            return double.IsNaN(normalizedValue) ? 0.0 : normalizedValue;
        }
    }

    /// <summary>
    /// Adjusts the point provider's lookups for waterfall points; other constants fall through to
    /// the base implementation.
    /// </summary>
    public class WaterfallPointPatternDataProvider : PointPatternDataProvider {
        public WaterfallPointPatternDataProvider(string patternConstant, AxisScaleTypeMap axisScaleTypeMap)
            : base(patternConstant, axisScaleTypeMap) { }
        protected override object GetValueFormSeriesPoint() {
            return base.GetValueFormSeriesPoint();
        }
        protected override object GetValueFromRefinedPoint() {
            IWaterfallPoint point = RefinedPoint;
            // A subtotal returns MaxValue for every constant except "A". For example, "V" or "VP"
            // on a subtotal both give MaxValue. On a point that is not a subtotal, "V" gives
            // RelativeValue instead of the base value.
            if (point.IsSubTotal && PatternConstant != "A")
                return point.MaxValue;
            else if (PatternConstant == "V")
                return point.RelativeValue;
            else
                return base.GetValueFromRefinedPoint();
        }
    }

    /// <summary>
    /// Reads fields from the data item behind a series point. patternConstant is passed to the
    /// binding helper rather than matched against a fixed list.
    /// </summary>
    public class DataSourcePatternDataProvider : PatternDataProvider {
        ISeriesPoint SeriesPoint {get { return Context as ISeriesPoint; }}
        readonly string patternConstant;
        readonly ISeriesPointEnsurer seriesPointEnsurer;
        public DataSourcePatternDataProvider(string patternConstant, ISeriesPointEnsurer seriesPointEnsurer) {
            this.patternConstant = patternConstant;
            this.seriesPointEnsurer = seriesPointEnsurer;
        }
        /// <summary>
        /// Needs a series point whose owner has a data adapter. BindingHelperCore.GetValue is given
        /// the point's DataContext and Tag together with patternConstant.
        /// </summary>
        protected override bool TryGetValue(out object value) {
            ISeriesPoint point = SeriesPoint;
            if (point != null) {
                ISeriesDataAdapter adapter = point.Owner?.DataAdapter;
                if (adapter != null) {
                    value = BindingHelperCore.GetValue(point.DataContext, point.Tag, patternConstant, adapter);
                    // A null result counts as failure here, so TryGetText returns false instead of
                    // true with empty text.
                    return value != null;
                }
            }
            value = null;
            return false;
        }
        /// <summary>
        /// Replaces a RefinedPoint with its series point, creating one through the ensurer when it
        /// has none. Context therefore holds an ISeriesPoint after a RefinedPoint is assigned. Any
        /// other object is stored as given.
        /// </summary>
        protected override void SetContext(object value) {
            if (value is RefinedPoint) {
                RefinedPoint refinedPoint = (RefinedPoint)value;
                ISeriesPoint seriesPoint = refinedPoint.SeriesPoint;
                if (seriesPoint == null)
                    seriesPoint = seriesPointEnsurer.Ensure(refinedPoint);
                value = seriesPoint;
            }
            base.SetContext(value);
        }
        public override bool CheckContext(object value) {
            return value is RefinedPoint || value is ISeriesPoint;
        }
    }

    /// <summary>
    /// Maps each constant to one property of an IPatternValuesSource context. A context of any
    /// other type, or an unknown constant, yields null.
    /// </summary>
    public class ValuesSourcePatternDataProvider : PatternDataProvider {
        readonly string patternConstant;

        /// <summary>
        /// True only when ValueDuration is present and its runtime type is TimeSpan. The total-unit
        /// cases below check this before they unbox.
        /// </summary>
        static bool IsCorrectDurationSource(IPatternValuesSource valuesSource) {
            return valuesSource.ValueDuration != null && typeof(System.TimeSpan).IsAssignableFrom(valuesSource.ValueDuration.GetType());
        }
        public ValuesSourcePatternDataProvider(string patternConstant) {
            this.patternConstant = patternConstant;
        }
        object GetValueFromValuesSource() {
            IPatternValuesSource patternValuesSource = Context as IPatternValuesSource;
            if (patternValuesSource == null)
                return null;
            switch (patternConstant) {
                case "A":
                    return patternValuesSource.Argument;
                case "V":
                    return patternValuesSource.Value;
                case "VP":
                    return patternValuesSource.PercentValue;
                case "HV":
                    return patternValuesSource.HighValue;
                case "LV":
                    return patternValuesSource.LowValue;
                case "OV":
                    return patternValuesSource.OpenValue;
                case "CV":
                    return patternValuesSource.CloseValue;
                case "V1":
                    return patternValuesSource.Value1;
                case "V2":
                    return patternValuesSource.Value2;
                case "VD":
                    return patternValuesSource.ValueDuration;
                // The duration totals fall back to an empty string rather than null when the
                // source has no TimeSpan. For example, a duration of 36 hours gives 1.5 for "VDTD"
                // and 36 for "VDTH".
                case "VDTD":
                    return IsCorrectDurationSource(patternValuesSource) ? (object)((System.TimeSpan)patternValuesSource.ValueDuration).TotalDays : "";
                case "VDTH":
                    return IsCorrectDurationSource(patternValuesSource) ? (object)((System.TimeSpan)patternValuesSource.ValueDuration).TotalHours : "";
                case "VDTM":
                    return IsCorrectDurationSource(patternValuesSource) ? (object)((System.TimeSpan)patternValuesSource.ValueDuration).TotalMinutes : "";
                case "VDTS":
                    return IsCorrectDurationSource(patternValuesSource) ? (object)((System.TimeSpan)patternValuesSource.ValueDuration).TotalSeconds : "";
                case "VDTMS":
                    return IsCorrectDurationSource(patternValuesSource) ? (object)((System.TimeSpan)patternValuesSource.ValueDuration).TotalMilliseconds : "";
                case "W":
                    return patternValuesSource.Weight;
                case "HINT":
                    return patternValuesSource.PointHint;
                case "S":
                    return patternValuesSource.Series;
                case "G":
                    return patternValuesSource.SeriesGroup;
                case "TV":
                    return patternValuesSource.TotalValue;
                case "A1":
                    return patternValuesSource.IntervalArgumentMin;
                case "A2":
                    return patternValuesSource.IntervalArgumentMax;
                case "OB":
                    return patternValuesSource.OpeningBracket;
                case "CB":
                    return patternValuesSource.ClosingBracket;
                case "US":
                    return patternValuesSource.UnderflowSymbol;
                case "OS":
                    return patternValuesSource.OverflowSymbol;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Always succeeds; a missing source or unknown constant simply produces empty text.
        /// </summary>
        protected override bool TryGetValue(out object value) {
            value = GetValueFromValuesSource();
            return true;
        }
        public override bool CheckContext(object value) {
            return value is IPatternValuesSource;
        }
    }

    /// <summary>
    /// Accepts any context object. It reads bounds and bracket symbols from an
    /// AxisAggregationInterval, picks one item from a pair, and otherwise passes the context
    /// through unchanged.
    /// </summary>
    public class AxisPatternDataProvider : PatternDataProvider {
        readonly string patternConstant;
        public AxisPatternDataProvider(string patternConstant) {
            this.patternConstant = patternConstant;
        }
        /// <summary>
        /// The context itself is the default value, so a plain axis value is formatted as it
        /// stands.
        /// </summary>
        protected override bool TryGetValue(out object value) {
            value = Context;
            AxisAggregationInterval interval = value as AxisAggregationInterval;
            if (interval != null)
                value = GetValueFromAxisAggregationInterval(interval);
            else {
                Tuple<object, object> tuple = value as Tuple<object, object>;
                // For a pair, "A2" picks the second item and every other constant picks the first.
                if (tuple != null)
                    value = patternConstant == "A2" ? tuple.Item2 : tuple.Item1;
            }
            return true;
        }
        /// <summary>
        /// "A" and "A1" both give the native minimum.
        /// </summary>
        object GetValueFromAxisAggregationInterval(AxisAggregationInterval interval) {
            switch (patternConstant) {
                case "A1":
                case "A":
                    return interval.NativeMin;
                case "A2":
                    return interval.NativeMax;
                case "OB":
                    // The bracket and symbol strings follow the inclusive flags. For example,
                    // IncludeMin true and IncludeMax false give "[" for "OB", ")" for "CB", "<"
                    // for "US" and ">=" for "OS".
                    return interval.IncludeMin ? "[" : "(";
                case "CB":
                    return interval.IncludeMax ? "]" : ")";
                case "US":
                    return interval.IncludeMax ? "<=" : "<";
                case "OS":
                    return interval.IncludeMin ? ">=" : ">";
                default:
                    // An unrecognized constant returns the interval object itself for formatting.
                    return interval;
            }
        }
        public override bool CheckContext(object value) {
            return true;
        }
    }

    /// <summary>
    /// Reads one end of a two-element double range.
    /// </summary>
    public class ValueRangeLegendItemDataProvider : PatternDataProvider {
        readonly string patternConstants;
        public ValueRangeLegendItemDataProvider(string patternConstants)
            : base() {
            this.patternConstants = patternConstants;
        }
        protected override bool TryGetValue(out object value) {
            if (Context != null) {
                // "V1" reads index 0; any other constant reads index 1. CheckContext admits only
                // double arrays of length two or more, so both indices exist when that check is
                // honored.
                int index = patternConstants == "V1" ? 0 : 1;
                value = ((double[])Context)[index];
            }
            else
                value = null;
            return true;
        }
        public override bool CheckContext(object value) {
            return value is double[] && ((double[])value).Length > 1;
        }
    }

    /// <summary>
    /// Describes one stop of a heatmap range. Type decides whether Value is an absolute value or a
    /// fraction of a min–max span.
    /// </summary>
    public class HeatmapRangeStopCore {
        public double Value { get; set; }
        public HeatmapRangeStopTypeCore Type { get; set; }
        /// <summary>
        /// A default stop has a NaN value and is treated as absolute.
        /// </summary>
        public HeatmapRangeStopCore()
            : this(double.NaN) {

        }
        public HeatmapRangeStopCore(double value)
            : this(value, HeatmapRangeStopTypeCore.Absolute) {

        }
        public HeatmapRangeStopCore(double value, HeatmapRangeStopTypeCore type)
            : base() {
            Value = value;
            Type = type;
        }
        public double GetAbsolute(MinMaxValues valueRange) => GetAbsolute(valueRange.Min, valueRange.Max);
        /// <summary>
        /// A percentage stop is interpolated between min and max and rounded to 9 decimals. For
        /// example, with min 10, max 30 and Value 0.25, the result is 10 + 20 × 0.25 = 15. An
        /// absolute stop returns Value unchanged.
        /// </summary>
        public double GetAbsolute(double min, double max) {
            if (Type == HeatmapRangeStopTypeCore.Absolute)
                return Value;
            return Math.Round(min + (max - min) * Value, 9);
        }
        public double GetPercentage(MinMaxValues valueRange) => GetPercentage(valueRange.Min, valueRange.Max);
        /// <summary>
        /// The inverse of GetAbsolute. An absolute Value of 15 over 10..30 gives (15 − 10) / 20 =
        /// 0.25. When min equals max, the double division yields infinity or NaN.
        /// </summary>
        public double GetPercentage(double min, double max) {
            if (Type == HeatmapRangeStopTypeCore.Percentage)
                return Value;
            return (Value - min) / (max - min);
        }
    }

    /// <summary>
    /// Groups the value range with the two stops that bound one legend item. It is the context type
    /// read by UnitRangeLegendItemDataProvider.
    /// </summary>
    public class UnitItemData {
        public MinMaxValues ValueRange { get; }
        public HeatmapRangeStopCore Value1 { get; }
        public HeatmapRangeStopCore Value2 { get; }
        public UnitItemData(MinMaxValues valueRange, HeatmapRangeStopCore value1, HeatmapRangeStopCore value2) {
            ValueRange = valueRange;
            Value1 = value1;
            Value2 = value2;
        }
    }

    /// <summary>
    /// Gives the ends of a unit legend item as absolute values ("V1", "V2") or as fractions of the
    /// range ("VP1", "VP2"). The context is hard-cast to UnitItemData.
    /// </summary>
    public class UnitRangeLegendItemDataProvider : PatternDataProvider {
        readonly string patternConstants;
        public UnitRangeLegendItemDataProvider(string patternConstants)
            : base() {
            this.patternConstants = patternConstants;
        }
        protected override bool TryGetValue(out object value) {
            value = null;
            if (Context != null) {
                UnitItemData unitItem = (UnitItemData)Context;
                MinMaxValues valueRange = unitItem.ValueRange;
                // Unmatched constants leave value null, and the method still returns true.
                switch (patternConstants) {
                    case "V1":
                        value = unitItem.Value1.GetAbsolute(valueRange);
                        break;
                    case "V2":
                        value = unitItem.Value2.GetAbsolute(valueRange);
                        break;
                    case "VP1":
                        value = unitItem.Value1.GetPercentage(valueRange);
                        break;
                    case "VP2":
                        value = unitItem.Value2.GetPercentage(valueRange);
                        break;
                }
            }
            return true;
        }
        public override bool CheckContext(object value) => value is UnitItemData;
    }

    /// <summary>
    /// Passes the whole context through as the value and accepts any object.
    /// </summary>
    public class ValueLegendItemDataProvider : PatternDataProvider {
        public ValueLegendItemDataProvider()
            : base() {
        }
        protected override bool TryGetValue(out object value) {
            value = Context;
            return true;
        }
        public override bool CheckContext(object value) {
            return true;
        }
    }

    /// <summary>
    /// Extends the point provider with support for XYZPointProjections contexts. It keeps its own
    /// copy of the constant for the projection lookup.
    /// </summary>
    public class XYZPatternDataProvider : PointPatternDataProvider {
        readonly string patternConstant;
        XYZPointProjections PointProjections { get { return Context as XYZPointProjections; } }
        public XYZPatternDataProvider(string patternConstant, AxisScaleTypeMap axisScaleTypeMap)
            : base(patternConstant, axisScaleTypeMap) {
            this.patternConstant = patternConstant;
        }

        object GetValueFormPointProjections() {
            // "X" reads the X projection, "Y" reads AxesZValue, and both "Z" and "V" read
            // AxesYValue. Each is converted with CalculateNativeValue.
            switch (patternConstant) {
                case "X":
                    return PointProjections.AxesXValue.CalculateNativeValue();
                case "Y":
                    return PointProjections.AxesZValue.CalculateNativeValue();
                case "Z":
                case "V":
                    return PointProjections.AxesYValue.CalculateNativeValue();
                default:
                    return null;
            }
        }
        /// <summary>
        /// Tries the base lookup first, but only when the base accepts the context. The projections
        /// are used only when that lookup left value null.
        /// </summary>
        protected override bool TryGetValue(out object value) {
            value = null;
            if(base.CheckContext(Context))
                base.TryGetValue(out value);
            if(value == null && PointProjections != null)
                value = GetValueFormPointProjections();
            return true;
        }
        public override bool CheckContext(object value) {
            return base.CheckContext(value) || value is XYZPointProjections;
        }
    }

    /// <summary>
    /// Chooses a provider by constant. "I" gives the indicator's name, "S" gives the series name,
    /// and every other constant goes to the point provider.
    /// </summary>
    public class CrosshairIndicatorPatternHolder : IPatternHolder {
        public PatternDataProvider GetDataProvider(string patternConstant) {
            if (patternConstant == "I")
                return new IndicatorPatternDataProvider();
            else if (patternConstant == "S")
                return new IndicatorSeriesPatternDataProvider();
            else
                return new IndicatorPointPatternDataProvider(patternConstant);
        }
    }

    /// <summary>
    /// Reads crosshair values for an indicator and converts them from internal axis values to
    /// native values.
    /// </summary>
    public class IndicatorPointPatternDataProvider : PatternDataProvider {
        readonly string patternConstant;
        protected CrosshairIndicatorPoint CrosshairIndicatorPoint { get { return Context as CrosshairIndicatorPoint; } }
        public IndicatorPointPatternDataProvider(string patternConstant) {
            this.patternConstant = patternConstant;
        }
        object GetIndicatorValue() {
            CrosshairIndicatorPoint point = CrosshairIndicatorPoint;
            // "A" uses the indicator's X axis data and every other constant uses its Y axis data.
            // Missing axis data yields null.
            IAxisData axisData = patternConstant == "A" ? point.Indicator.AxisXData : point.Indicator.AxisYData;
            if (axisData == null)
                return null;
            double value = GetValueByType();
            // Infinity marks "no value" and becomes null. Any finite value is mapped through the
            // axis scale type map, such as back to a date on a date-time axis.
            return double.IsInfinity(value) ? null : axisData.AxisScaleTypeMap.InternalToNative(value);
        }
        double GetValueByType() {
            // Starts at positive infinity so that an unmatched constant leads to a null result in
            // GetIndicatorValue.
            double value = double.PositiveInfinity;
            switch (patternConstant) {
                case "A":
                    value = CrosshairIndicatorPoint.AxisXProjection.Value;
                    break;
                case "AV":
                    CrosshairIndicatorPoint.ValuesByType.TryGetValue(IndicatorValueLevelCore.Average, out value);
                    break;
                case "LV":
                    CrosshairIndicatorPoint.ValuesByType.TryGetValue(IndicatorValueLevelCore.Lower, out value);
                    break;
                case "UV":
                    CrosshairIndicatorPoint.ValuesByType.TryGetValue(IndicatorValueLevelCore.Upper, out value);
                    break;
                case "T":
                    CrosshairIndicatorPoint.ValuesByType.TryGetValue(IndicatorValueLevelCore.Top, out value);
                    break;
                case "B":
                    CrosshairIndicatorPoint.ValuesByType.TryGetValue(IndicatorValueLevelCore.Bottom, out value);
                    break;
                case "SV":
                    CrosshairIndicatorPoint.ValuesByType.TryGetValue(IndicatorValueLevelCore.Signal, out value);
                    break;
                case "V":
                    CrosshairIndicatorPoint.ValuesByType.TryGetValue(IndicatorValueLevelCore.Value, out value);
                    break;
            }
            return value;
        }
        protected override bool TryGetValue(out object value) {
            value = GetIndicatorValue();
            return true;
        }
        public override bool CheckContext(object value) {
            return value is CrosshairIndicatorPoint;
        }
    }

    /// <summary>
    /// Produces the name of the IIndicator in context, for the "I" constant.
    /// </summary>
    public class IndicatorPatternDataProvider : PatternDataProvider {
        protected IIndicator Indicator { get { return Context as IIndicator; } }
        public IndicatorPatternDataProvider() {
        }
        /// <summary>
        /// Unlike most providers here, returns false when the context is not an indicator, so
        /// TryGetText also reports failure.
        /// </summary>
        protected override bool TryGetValue(out object value) {
            value = null;
            if (Indicator != null) {
                value = Indicator.Name;
                return true;
            }
            return false;
        }
        public override bool CheckContext(object value) {
            return value is IIndicator;
        }
    }

    /// <summary>
    /// Produces the series name for the "S" constant. It also returns false when the context is not
    /// a series.
    /// </summary>
    public class IndicatorSeriesPatternDataProvider : PatternDataProvider {
        protected ISeries Series { get { return Context as ISeries; } }
        public IndicatorSeriesPatternDataProvider() {
        }
        protected override bool TryGetValue(out object value) {
            value = null;
            if (Series != null) {
                value = Series.Name;
                return true;
            }
            return false;
        }
        public override bool CheckContext(object value) {
            return value is ISeries;
        }
    }
}
