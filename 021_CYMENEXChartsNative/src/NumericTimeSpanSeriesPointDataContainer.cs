/*
 * Holds one chart point whose argument is a double and whose values are TimeSpan. A nested
 * single-value form keeps one TimeSpan and a multi-value form keeps an array. CreateContainer
 * picks the form by value count or dimension. SetDimension may replace one form with the other, so
 * the caller has to use the returned object. Create reads an argument and values from data-member
 * containers, and returns an empty NumericSeriesPointDataContainer when the values are absent or
 * too few.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Base that stores the argument and reports a numerical argument scale with a TimeSpan value
    /// scale; value storage and Dimension live in the nested forms.
    /// </summary>
    public abstract class NumericTimeSpanSeriesPointDataContainer : SeriesPointDataContainer {
        double argument;
        /// <summary>
        /// Length 1 picks the single form with values[0]; every other length, including an empty
        /// array, picks the multi form, which holds on to the given array without copying it.
        /// </summary>
        public static NumericTimeSpanSeriesPointDataContainer CreateContainer(double argument, TimeSpan[] values) {
            if(values.Length == 1)
                return new NumericSingleTimeSpanSeriesPointDataContainer(argument, values[0]);
            return new NumericMultiTimeSpanSeriesPointDataContainer(argument, values);
        }
        /// <summary>
        /// Dimension 1 gives a single form holding TimeSpan.Zero; other dimensions give a multi
        /// form filled with TimeSpan.Zero, and a negative count throws OverflowException.
        /// </summary>
        public static NumericTimeSpanSeriesPointDataContainer CreateContainer(double argument, int dimension) {
            if(dimension == 1)
                return new NumericSingleTimeSpanSeriesPointDataContainer(argument);
            return new NumericMultiTimeSpanSeriesPointDataContainer(argument, dimension);
        }
        protected double Argument { get { return argument; } }
        public override Scale ArgumentScaleType { get { return Scale.Numerical; } }
        public override Scale ValueScaleType { get { return Scale.TimeSpan; } }
        public override double NumericalArgument { get { return argument; } set { argument = value; } }
        /// <summary>
        /// Culture-sensitive formatting of the double, so separators follow the current thread
        /// culture.
        /// </summary>
        public override string QualitativeArgument { get { return argument.ToString(); } }
        public override bool IsEmpty { get { return false; } }
        public override bool IsValidArgument { get { return true; } }
        protected NumericTimeSpanSeriesPointDataContainer(double argument) {
            this.argument = argument;
        }
        /// <summary>
        /// Index 0 supplies the argument and the values follow it. The minimum list size is
        /// Math.Min(5, Dimension + 1): for Dimension 2 that is 3 and for Dimension 7 it is 5. A
        /// shorter list, or isEmpty, yields a value-less numeric point with the same dimension.
        /// </summary>
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) {
            if(isEmpty || containers.Count < Math.Min(5, Dimension + 1))
                return NumericSeriesPointDataContainer.Create(containers, Dimension);
            double argument = ((IDataMemberContainer<double>)containers[0]).Value;
            // Offset 1 skips the argument; the box-plot missing-TimeSpan constant is passed with
            // the dimension, and the resulting length picks the form through CreateContainer.
            TimeSpan[] values = GetValues(Dimension, containers, 1, BoxPlotConventions.MissingTimeSpanNativeValue);
            return CreateContainer(argument, values);
        }
        class NumericSingleTimeSpanSeriesPointDataContainer : NumericTimeSpanSeriesPointDataContainer {
            TimeSpan value;
            /// <summary>
            /// Every read returns a newly built one-element array, so writing into it has no effect
            /// on this point; assignment stores element 0 and fails on an empty array.
            /// </summary>
            public override TimeSpan[] TimeSpanValues { get { return new[] { value }; } set { this.value = value[0]; } }
            public override int Dimension { get { return 1; } }
            public NumericSingleTimeSpanSeriesPointDataContainer(double argument, TimeSpan value) : base(argument) {
                this.value = value;
            }
            public NumericSingleTimeSpanSeriesPointDataContainer(double argument) : base(argument) { }
            /// <summary>
            /// Returns this for dimension 1. Otherwise it builds a new multi form from the
            /// one-element array resized by UpdateDimension, without changing this instance.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                if(dimension == 1)
                    return this;
                TimeSpan[] values = UpdateDimension(new TimeSpan[] { value }, dimension);
                return new NumericMultiTimeSpanSeriesPointDataContainer(Argument, values);
            }
            public override SeriesPointDataContainer Clone() {
                return new NumericSingleTimeSpanSeriesPointDataContainer(Argument, value);
            }
            /// <summary>
            /// The returned multi form holds the same TimeSpan in a one-element array, so Dimension
            /// is unchanged.
            /// </summary>
            public override SeriesPointDataContainer FallbackToMultivalue() {
                return new NumericMultiTimeSpanSeriesPointDataContainer(Argument, new TimeSpan[] { value });
            }
        }
        class NumericMultiTimeSpanSeriesPointDataContainer : NumericTimeSpanSeriesPointDataContainer {
            TimeSpan[] values;
            /// <summary>
            /// The getter exposes the stored array directly, so element writes modify this point.
            /// </summary>
            public override TimeSpan[] TimeSpanValues { get { return values; } set { values = value; } }
            public override int Dimension { get { return values.Length; }  }
            public NumericMultiTimeSpanSeriesPointDataContainer(double argument, TimeSpan[] values) : base(argument) {
                this.values = values;
            }
            public NumericMultiTimeSpanSeriesPointDataContainer(double argument, int dimension) : base(argument) {
                values = new TimeSpan[dimension];
            }
            /// <summary>
            /// A resize down to length 1 returns a new single form and leaves this object
            /// untouched. Any other length swaps in the resized array and returns this.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                TimeSpan[] values = UpdateDimension(this.values, dimension);
                if(values.Length == 1)
                    return new NumericSingleTimeSpanSeriesPointDataContainer(argument, values[0]);
                this.values = values;
                return this;
            }
            /// <summary>
            /// Element-wise copy of TimeSpan structs, so the clone shares nothing with the source.
            /// </summary>
            public override SeriesPointDataContainer Clone() {
                TimeSpan[] values = new TimeSpan[this.values.Length];
                this.values.CopyTo(values, 0);
                return new NumericMultiTimeSpanSeriesPointDataContainer(argument, values);
            }
        }
    }
}
