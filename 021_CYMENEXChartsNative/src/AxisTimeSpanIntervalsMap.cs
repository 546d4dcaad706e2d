/*
 * Maps a time span axis whose internal values are positions in a set of aggregation intervals, not
 * plain measure-unit counts. Each conversion between internal, refined and native values goes to a
 * TimeSpanAxisIntervalsContainer built from the interval info, with the axis passed along where
 * the container needs it. When the container reports failure, each method falls back to a fixed
 * value: NaN for numbers, an empty string for display values, null for intervals and TimeSpan.Zero
 * for native values.
 */
using System;

namespace CYMENEX.Charts.Native {
    public class AxisTimeSpanIntervalsMap : AxisTimeSpanMap, IIntervalScaleMap {
        readonly IAxisData axis; 
        TimeSpanAxisIntervalsContainer intervalsContainer;
        public AxisTimeSpanIntervalsMap(IAxisData axis, TimeSpanMeasureUnitNative TimeSpanMeasureUnit, int measureUnitMultiplier, AggregationIntervalsInfo info)
            : base(TimeSpanMeasureUnit, measureUnitMultiplier) {
            this.axis = axis;
            intervalsContainer = new TimeSpanAxisIntervalsContainer(info);
        }
        public override object InternalToNative(double value, TimeSpanMeasureUnitNative measureUnit, double measureUnitMultiplier) {
            object nativeValue;
            if(intervalsContainer.InternalToNativeValue(value, out nativeValue))
                return nativeValue;
            return string.Empty;
        }
        /// <summary>
        /// Both unit-aware overloads drop the unit and multiplier and route to the single-argument
        /// versions, so the base class's unit arithmetic never applies here.
        /// </summary>
        public override double RefinedToInternal(double value, TimeSpanMeasureUnitNative measureUnit, double measureUnitMultiplier) {
            return RefinedToInternal(value);
        }
        public override double InternalToRefined(double value, TimeSpanMeasureUnitNative measureUnit, double measureUnitMultiplier) {
            return InternalToRefined(value);
        }
        public override double InternalToRefined(double value) {
            double refinedValue;
            if(intervalsContainer.InternalToRefined(value, out refinedValue))
                return refinedValue;
            return double.NaN;
        }
        public override double RefinedToInternal(double value) {
            double internalValue;
            if(intervalsContainer.RefinedToInternal(value, out internalValue))
                return internalValue;
            return double.NaN;
        }
        /// <summary>
        /// Unlike the three-argument overload, this returns the display form from
        /// InternalToNativeString, not the raw native value.
        /// </summary>
        public override object InternalToNative(double value) {
            return InternalToNativeString(value);
        }
        /// <summary>
        /// Steps by one interval, not by a fixed number of milliseconds: a refined value in
        /// interval 3 maps to internal 3, then to 4, then back to interval 4's refined value.
        /// </summary>
        public override double GetNextRefinedValueByMeasureUnit(double value) {
            return InternalToRefined(RefinedToInternal(value) + 1);
        }
        public override double NativeToInternal(object value) {
            // A TimeSpan is first converted by the base class through the measure unit. The
            // container is tried only when that gives NaN for a non-null value.
            double internalValue = base.NativeToInternal(value);
            if(double.IsNaN(internalValue) && value != null) {
                double res;
                if(intervalsContainer.NativeToInternal(value, axis, out res))
                    return res;
            }
            return internalValue;
        }
        public override AxisScaleTypeMap Clone() {
            // The clone is built with null info and then given this map's container, so it keeps
            // the current intervals instead of deriving new ones.
            var clone = new AxisTimeSpanIntervalsMap(axis, MeasureUnit, (int)MeasureUnitMultiplier, null);
            clone.intervalsContainer = intervalsContainer;
            return clone;
        }

        #region IIntervalScaleMap
        public object InternalToNativeString(double value) {
            object nativeValue;
            // The boolean selects the string form (true) or the interval object (false) from the
            // same container lookup.
            if(intervalsContainer.InternalToNativeInterval(value, true, axis, out nativeValue))
                return nativeValue;
            return string.Empty;
        }
        public object InternalToNativeInterval(double value) {
            object nativeValue;
            if(intervalsContainer.InternalToNativeInterval(value, false, axis, out nativeValue))
                return nativeValue;
            return null;
        }
        public object InternalToNativeValue(double value) {
            object nativeValue;
            if(intervalsContainer.InternalToNativeValue(value, out nativeValue))
                return nativeValue;
            return TimeSpan.Zero;
        }
        #endregion
    }
}
