/*
 * Represents a numeric range that can be empty (both bounds NaN) and supports center,
 * intersection, union, inclusion and equality checks. The struct is mutable: the Min and Max
 * setters, Intersection(IMinMaxValues) and Union(double) change it in place. The static
 * Intersection and Union and the instance Union(MinMaxValues) return new values instead.
 * IsZeroRange is cached in two fields; each mutation marks the cache dirty, and the value is
 * recomputed on the next read.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native {
    public struct MinMaxValues : IMinMaxValues, IEquatable<MinMaxValues> {
        // Fields
        private double min, max;
        private bool isZeroRangeDirty;
        private bool isZeroRange;
        public static MinMaxValues Empty { get { return new MinMaxValues(double.NaN, double.NaN); } }

        // Methods

        public static bool IsEmptyValue(IMinMaxValues value) {
            // A range with exactly one NaN bound is neither empty here nor valid in IsValid.
            return double.IsNaN(value.Max) && double.IsNaN(value.Min);
        }

        public static bool IsValid(IMinMaxValues value) {
            return !double.IsNaN(value.Min) && !double.IsNaN(value.Max);
        }

        public static double CalculateCenter(IMinMaxValues minMaxValues) {
            // For bounds 2 and 10 the center is 6; any NaN bound gives NaN.
            return double.IsNaN(minMaxValues.Min) || double.IsNaN(minMaxValues.Max) ? double.NaN : (minMaxValues.Max + minMaxValues.Min) / 2.0;
        }

        public static MinMaxValues Intersection(IMinMaxValues first, IMinMaxValues second) {
            //  IMPORTANT !!! To avoid invalid intersections when d2 contains one of values that equal double.MinValue or double.MaxValue, but d1 doesn't
            //  For example, when we have d1 = 1 - 10 and d2 = double.MinValue - 5, then we should get intersection = empty range, but not 10 - 5

            if(!IsValid(first) && !IsValid(second)) return Empty;
            if(!IsValid(first)) return Clone(second);
            if(!IsValid(second)) return Clone(first);
            // Ranges 1–10 and 5–20 give 5–10 with Delta 5, which is no more than 9 or 15, so it is
            // kept. Ranges 1–10 and 12–20 give min 12 and max 10, a Delta of -2, so Empty is
            // returned.
            double min = Math.Max(first.Min, second.Min);
            double max = Math.Min(first.Max, second.Max);

            MinMaxValues result = new MinMaxValues(min, max);
            // Keeps the result only when its width is not negative and no greater than either input's width.
            // Otherwise the result is Empty.
            if(result.Delta >= 0 && result.Delta <= first.Delta && result.Delta <= second.Delta) return result;
            return Empty;
        }

        public static MinMaxValues Union(MinMaxValues a, MinMaxValues b) {
            // HasValues is false for an empty input, for min equal to double.MaxValue or negative
            // infinity, and for max equal to double.MinValue or positive infinity. Such an input
            // is skipped and the other one is returned unchanged.
            if(!a.HasValues)
                return b;
            if(!b.HasValues)
                return a;
            double min = Math.Min(a.min, b.min);
            double max = Math.Max(a.max, b.max);
            return new MinMaxValues(min, max);
        }

        public static bool operator !=(MinMaxValues a, MinMaxValues b) {
            return !(a == b);
        }

        public static bool operator ==(MinMaxValues a, MinMaxValues b) {
            if(a.IsEmpty && b.IsEmpty)
                return true;
            if(a.IsEmpty ^ b.IsEmpty)
                return false;
            // Bounds are compared with ==, so a range with exactly one NaN bound never equals
            // anything, itself included.
            return a.Min == b.min && a.Max == b.Max;
        }
        // Properties
        public double Delta { get { return Max - Min; } }
        public bool HasValues { get { return !IsEmpty && min != double.MaxValue && max != double.MinValue && min != double.NegativeInfinity && max != double.PositiveInfinity; } }
        public bool IsEmpty { get { return double.IsNaN(max) && double.IsNaN(min); } }
        public bool IsZeroRange {
            get {
                if(isZeroRangeDirty) {
                    // double.Epsilon is the smallest positive double, so this is true whenever max
                    // exceeds min by no more than that. Inverted ranges where min > max count as
                    // zero ranges too.
                    isZeroRange = max - min <= double.Epsilon;
                    isZeroRangeDirty = false;
                }
                return isZeroRange;
            }
        }
        public double Max {
            get { return max; }
            set {
                max = value;
                UpdateZeroRange();
            }
        }
        public double Min {
            get { return min; }
            set {
                min = value;
                UpdateZeroRange();
            }
        }

        // Constructors
        public MinMaxValues(double value) : this(value, value) {
        }

        public MinMaxValues(IMinMaxValues values) : this(values.Min, values.Max) {
        }

        public MinMaxValues(double min, double max) {
            this.min = min;
            this.max = max;
            this.isZeroRange = false;
            // Marking the cache dirty makes the first IsZeroRange read compute the value.
            this.isZeroRangeDirty = true;
        }

        static MinMaxValues Clone(IMinMaxValues value) {
            return new MinMaxValues(value.Min, value.Max);
        }
        internal void UpdateZeroRange() {
            isZeroRangeDirty = true;
        }
        public double CalculateCenter() {
            return CalculateCenter(this);
        }

        public MinMaxValues Clone() {
            return new MinMaxValues(this.min, this.max);
        }

        public bool Equals(MinMaxValues other) {
            if(IsEmpty && other.IsEmpty)
                return true;
            // Two empty ranges are equal here even though NaN == NaN is false.
            return Min == other.Min && Max == other.Max;
        }

        public override bool Equals(object obj) {
            if(!(obj is MinMaxValues)) return false;
            MinMaxValues minMaxValues = (MinMaxValues)obj;
            return this.Equals(minMaxValues);
        }

        public override int GetHashCode() {
            return HashCodeHelper.CalculateGeneric(min, max);
        }

        public bool InRange(double value) {
            // Inclusive at both ends; false whenever a bound or the value is NaN.
            return this.min <= value && value <= this.max;
        }

        /// <summary>
        /// Replaces this range with the intersection, which becomes Empty when the ranges do not
        /// overlap.
        /// </summary>
        public void Intersection(IMinMaxValues minMaxValues) {
            var value = Intersection(this, minMaxValues);
            max = value.max;
            min = value.min;
            UpdateZeroRange();
        }


        public override string ToString() {
            return string.Format("{0}; {1}", min, max);
        }

        public void Union(double value) {
            if(double.IsNaN(value))
                return;
            // A NaN bound is replaced by the value itself. Starting from Empty, Union(3) gives 3–3
            // and Union(7) then gives 3–7; a NaN argument changes nothing.
            this.min = double.IsNaN(this.min) ? value : Math.Min(this.min, value);
            this.max = double.IsNaN(this.max) ? value : Math.Max(this.max, value);
            UpdateZeroRange();
        }

        public MinMaxValues Union(MinMaxValues value) {
            return Union(this, value);
        }
    }
}
