/*
 * Holds one chart point whose argument is a double and whose values are DateTime. It comes in two
 * nested shapes: a single-value form that stores one DateTime field, and a multi-value form that
 * stores an array. The static CreateContainer overloads pick the shape from the value count or the
 * dimension. SetDimension can swap one shape for the other, so callers must keep the container it
 * returns rather than the one they called it on. Create rebuilds a point from a list of
 * data-member containers, and falls back to an empty numeric point when the value data is absent
 * or too short.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Shared base that owns the double argument and reports a numerical argument scale with a
    /// DateTime value scale; Dimension and the value storage come from the two nested forms.
    /// </summary>
    public abstract class NumericDateTimeSeriesPointDataContainer : SeriesPointDataContainer {
        double argument;
        /// <summary>
        /// Chooses the shape by array length: length 1 gives the single form holding values[0], and
        /// any other length, zero included, gives the multi form. The multi form keeps this same
        /// array rather than a copy, so later writes to the caller's array show through
        /// DateTimeValues.
        /// </summary>
        public static NumericDateTimeSeriesPointDataContainer CreateContainer(double argument, DateTime[] values) {
            if(values.Length == 1)
                return new NumericSingleDateTimeSeriesPointDataContainer(argument, values[0]);
            return new NumericMultiDateTimeSeriesPointDataContainer(argument, values);
        }
        /// <summary>
        /// Dimension 1 yields a single form with a default DateTime value; any other dimension
        /// yields a multi form whose array holds that many DateTime.MinValue entries, and a
        /// negative dimension makes the array allocation throw OverflowException.
        /// </summary>
        public static NumericDateTimeSeriesPointDataContainer CreateContainer(double argument, int dimension) {
            if(dimension == 1)
                return new NumericSingleDateTimeSeriesPointDataContainer(argument);
            return new NumericMultiDateTimeSeriesPointDataContainer(argument, dimension);
        }
        protected double Argument { get { return argument; } }
        public override Scale ArgumentScaleType { get { return Scale.Numerical; } }
        public override Scale ValueScaleType { get { return Scale.DateTime; } }
        public override double NumericalArgument { get { return argument; } set { argument = value; } }
        /// <summary>
        /// Formats with the current culture, so 1.5 may read "1,5" on a machine that uses comma
        /// decimals.
        /// </summary>
        public override string QualitativeArgument { get { return argument.ToString(); } }
        public override bool IsEmpty { get { return false; } }
        public override bool IsValidArgument { get { return true; } }
        protected NumericDateTimeSeriesPointDataContainer(double argument) {
            this.argument = argument;
        }
        /// <summary>
        /// Slot 0 of the list carries the argument and later slots carry values. When isEmpty is
        /// set, or the list is shorter than Math.Min(5, Dimension + 1), an empty
        /// NumericSeriesPointDataContainer of the same dimension is returned instead. For example,
        /// Dimension 1 needs 2 containers and Dimension 4 needs 5, while Dimension 6 also needs
        /// only 5 because the limit is capped at 5.
        /// </summary>
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) {
            if(isEmpty || containers.Count < Math.Min(5, Dimension + 1))
                return NumericSeriesPointDataContainer.Create(containers, Dimension);
            // The explicit cast throws InvalidCastException if slot 0 is not a double data member.
            double argument = ((IDataMemberContainer<double>)containers[0]).Value;
            // GetValues receives this point's dimension, the list, offset 1 past the argument
            // slot, and the box-plot missing-DateTime constant; the length of the array it returns
            // then picks the shape inside CreateContainer.
            DateTime[] values = GetValues(Dimension, containers, 1, BoxPlotConventions.MissingDateTimeNativeValue);
            return CreateContainer(argument, values);
        }
        class NumericSingleDateTimeSeriesPointDataContainer : NumericDateTimeSeriesPointDataContainer {
            DateTime value;
            /// <summary>
            /// The getter builds a fresh one-element array on every call, so edits to that array
            /// never reach the stored value; the setter keeps only element 0 and throws
            /// IndexOutOfRangeException on an empty array.
            /// </summary>
            public override DateTime[] DateTimeValues { get { return new[] { value }; } set { this.value = value[0]; } }
            public override int Dimension { get { return 1; } }
            public NumericSingleDateTimeSeriesPointDataContainer(double argument) : base(argument) { }
            public NumericSingleDateTimeSeriesPointDataContainer(double argument, DateTime value) : base(argument)  {
                this.value = value;
            }
            public override SeriesPointDataContainer Clone() {
                return new NumericSingleDateTimeSeriesPointDataContainer(Argument, value);
            }
            /// <summary>
            /// Dimension 1 keeps this instance. Any other dimension wraps the value in a
            /// one-element array, resizes it through UpdateDimension and returns a new multi form,
            /// leaving this instance unchanged.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                if(dimension == 1)
                    return this;
                DateTime[] values = UpdateDimension(new DateTime[] { value }, dimension);
                return new NumericMultiDateTimeSeriesPointDataContainer(Argument, values);
            }
            /// <summary>
            /// Produces a multi form whose array holds just this value, so Dimension stays 1 while
            /// the storage becomes an array.
            /// </summary>
            public override SeriesPointDataContainer FallbackToMultivalue() {
                return new NumericMultiDateTimeSeriesPointDataContainer(Argument, new DateTime[] { value });
            }
        }
        class NumericMultiDateTimeSeriesPointDataContainer : NumericDateTimeSeriesPointDataContainer {
            DateTime[] values;
            /// <summary>
            /// Unlike the single form, the getter hands out the stored array itself, so writes
            /// through it change this point; Clone copies the array so that clones do not share it.
            /// </summary>
            public override DateTime[] DateTimeValues { get { return values; } set { values = value; } }
            public override int Dimension { get { return values.Length; }  }
            public NumericMultiDateTimeSeriesPointDataContainer(double argument, int dimension) : base(argument) {
                values = new DateTime[dimension];
            }
            public NumericMultiDateTimeSeriesPointDataContainer(double argument, DateTime[] values) : base(argument) {
                this.values = values;
            }
            /// <summary>
            /// Replaces the stored array in place and returns this, except when the resized array
            /// has length 1. In that case a new single form holding that one element is returned,
            /// and this instance keeps its old array.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                DateTime[] values = UpdateDimension(this.values, dimension);
                if(values.Length == 1)
                    return new NumericSingleDateTimeSeriesPointDataContainer(argument, values[0]);
                this.values = values;
                return this;
            }
            /// <summary>
            /// DateTime is a value type, so this element copy gives the clone fully separate
            /// storage.
            /// </summary>
            public override SeriesPointDataContainer Clone() {
                DateTime[] values = new DateTime[this.values.Length];
                this.values.CopyTo(values, 0);
                return new NumericMultiDateTimeSeriesPointDataContainer(Argument, values);
            }
        }
    }
}
