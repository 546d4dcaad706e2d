/*
 * Converts between three representations of time span axis values. Native values are TimeSpan
 * objects, refined values are total milliseconds as doubles, and internal values are counts of the
 * measure unit scaled by the multiplier, computed through DateTimeUtilsExt. Most public members
 * are thin wrappers that pass the map's own unit and multiplier to the virtual three-argument
 * overloads, which subclasses can override. NaN marks a failed conversion throughout, and the Try
 * methods turn it into false.
 */
using System;
using System.Globalization;

namespace CYMENEX.Charts.Native {
    public class AxisTimeSpanMap : AxisScaleTypeMap {
        readonly TimeSpanMeasureUnitNative mapMeasureUnit;
        readonly int mapMeasureUnitMultiplier;
        /// <summary>
        /// Fixed refined step for one measure unit: the unit's maximum millisecond length times the
        /// multiplier. With a multiplier of 5, the step is five times that maximum.
        /// </summary>
        readonly double refinedValuesInMeasureUnit;
        public override ActualScaleTypeCore ScaleType {
            get { return ActualScaleTypeCore.TimeSpan; }
        }
        public TimeSpanMeasureUnitNative MeasureUnit {
            get { return mapMeasureUnit; }
        }
        public double MeasureUnitMultiplier {
            get { return mapMeasureUnitMultiplier; }
        }
        public override object DefaultAxisValue {
            get { return TimeSpan.Zero; }
        }
        /// <summary>
        /// Defaults to a one-millisecond unit, so internal and refined values share the same scale.
        /// </summary>
        public AxisTimeSpanMap()
            : this(TimeSpanMeasureUnitNative.Millisecond, 1) {
        }
        public AxisTimeSpanMap(TimeSpanMeasureUnitNative measureUnit, int measureUnitMultiplier) {
            mapMeasureUnit = measureUnit;
            mapMeasureUnitMultiplier = measureUnitMultiplier;
            refinedValuesInMeasureUnit = DateTimeUtilsExt.GetMaximumMillisecondsInUnit(mapMeasureUnit) * mapMeasureUnitMultiplier;
        }
        public virtual double InternalToRefined(double value, TimeSpanMeasureUnitNative measureUnit, double measureUnitMultiplier) {
            // If ToTimeSpan yields no value, the boxed null matches neither TimeSpan check in
            // NativeToRefined, and the result is NaN.
            return NativeToRefined(DateTimeUtilsExt.ToTimeSpan(value, measureUnit, measureUnitMultiplier));
        }
        public virtual double RefinedToInternal(double value, TimeSpanMeasureUnitNative measureUnit, double measureUnitMultiplier) {
            // NaN and values outside the TimeSpan range are replaced with 0 before
            // TimeSpan.FromMilliseconds, which would otherwise throw for them. So a bad refined
            // value maps to internal 0, not NaN.
            if(double.IsNaN(value) || value < DateTimeUtilsExt.MinTimeSpan.TotalMilliseconds || value > DateTimeUtilsExt.MaxTimeSpan.TotalMilliseconds)
                value = 0;
            double res = DateTimeUtilsExt.TimeSpanToMeasureUnit(TimeSpan.FromMilliseconds(value), measureUnit, measureUnitMultiplier);
            // Flooring makes internal values whole units: 2.7 becomes 2 and -0.5 becomes -1.
            return Math.Floor(res);
        }
        public virtual object InternalToNative(double value, TimeSpanMeasureUnitNative measureUnit, double measureUnitMultiplier) {
            TimeSpan? timespan = DateTimeUtilsExt.ToTimeSpan(value, measureUnit, measureUnitMultiplier);
            if(timespan.HasValue)
                return DateTimeUtilsExt.Round(timespan.Value, measureUnit);
            return null;
        }
        public override double NativeToInternal(object value) {
            if(value is TimeSpan)
                return DateTimeUtilsExt.TimeSpanToMeasureUnit((TimeSpan)value, mapMeasureUnit, mapMeasureUnitMultiplier);
            return Double.NaN;
        }
        /// <summary>
        /// Refined value is total milliseconds. Null or any non-TimeSpan input gives NaN.
        /// </summary>
        public override double NativeToRefined(object value) {
            TimeSpan? t = null;
            if(value is TimeSpan)
                t = (TimeSpan)value;
            if(value is TimeSpan?)
                if(((TimeSpan?)value).HasValue)
                    t = ((TimeSpan?)value).Value;
            if(t.HasValue)
                return t.Value.TotalMilliseconds;
            return double.NaN;
        }
        public override object InternalToNative(double value) {
            return InternalToNative(value, mapMeasureUnit, mapMeasureUnitMultiplier);
        }
        public override double InternalToRefined(double value) {
            return InternalToRefined(value, mapMeasureUnit, mapMeasureUnitMultiplier);
        }
        public override double RefinedToInternal(double value) {
            return RefinedToInternal(value, mapMeasureUnit, mapMeasureUnitMultiplier);
        }
        public override bool TryNativeToInternal(object value, out double result) {
            result = NativeToInternal(value);
            return !double.IsNaN(result);
        }
        public override bool TryNativeToRefined(object value, out double result) {
            result = NativeToRefined(value);
            return !double.IsNaN(result);
        }
        public override double SeriesPointToRefined(ISeriesPointArgument point) {
            return NativeToRefined(point.TimeSpanArgument);
        }
        public override double SeriesPointToInternal(ISeriesPointArgument point) {
            return NativeToInternal(point.TimeSpanArgument);
        }
        /// <summary>
        /// An unparseable string or a non-string is returned unchanged, so callers must still check
        /// the type of the result.
        /// </summary>
        public override object ConvertValue(object value, CultureInfo culture) {
            if(value is string) {
                TimeSpan t;
                if(TimeSpan.TryParse(value as string, culture, out t))
                    return t;
            }
            return value;
        }
        /// <summary>
        /// Same parsing as ConvertValue, except that null is returned as null before any type
        /// check.
        /// </summary>
        public override object TryParse(object value, CultureInfo culture) {
            if(value == null)
                return null;
            var s = value as string;
            if(s == null)
                return value;
            TimeSpan result;
            if(TimeSpan.TryParse(s, culture, out result))
                return result;
            return value;
        }
        public override bool IsCompatible(object value) {
            // Only TimeSpan values are compatible with this time span scale.
            return value is TimeSpan;
        }
        public override bool IsCompatibleType(Type type) {
            // True for TimeSpan and for any type a TimeSpan can be assigned to, such as object or
            // TimeSpan?; false for null.
            return type != null && type.IsAssignableFrom(typeof(TimeSpan));
        }
        public override AxisScaleTypeMap Clone() {
            return new AxisTimeSpanMap(mapMeasureUnit, mapMeasureUnitMultiplier);
        }
        /// <summary>
        /// Linear interpolation between whole units. For value 2.25 the result is refined(2) + 0.25
        /// × (refined(3) − refined(2)). If the next unit has no refined value, the fraction is
        /// dropped.
        /// </summary>
        public override double InternalToRefinedExact(double value) {
            double origValue = Math.Floor(value);
            double refinedOrig = InternalToRefined(origValue);
            double fracValue = value - origValue;
            double refinedNext = InternalToRefined(origValue + 1);
            if(double.IsNaN(refinedNext))
                return refinedOrig;
            double diffRefined = refinedNext - refinedOrig;
            return refinedOrig + diffRefined * fracValue;
        }
        /// <summary>
        /// Inverse of InternalToRefinedExact. It finds the whole unit, then adds the share of that
        /// unit's refined width covered by the remainder. A value a quarter of the way from
        /// refined(2) to refined(3) gives 2.25.
        /// </summary>
        public override double RefinedToInternalExact(double value) {
            double interValue = RefinedToInternal(value);
            double refinedOrig = InternalToRefined(interValue);
            double fracValue = value - refinedOrig;
            double refinedNext = InternalToRefined(interValue + 1);
            if(double.IsNaN(refinedNext))
                return interValue;
            double diffRefined = refinedNext - refinedOrig;
            return interValue + fracValue/diffRefined;
        }
        public override object RefinedToNative(double value) {
            // Milliseconds are rounded to whole numbers before the TimeSpan is built.
            return TimeSpan.FromMilliseconds(Math.Round(value));
        }
        public override double GetNextRefinedValueByMeasureUnit(double value) {
            // Unlike the interval map, this adds a constant step, so units of varying length all
            // advance by their maximum length.
            double result = value + refinedValuesInMeasureUnit;
            return result;
        }
    }
}
