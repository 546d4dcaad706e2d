/*
 * Holds one chart point whose argument and values are both doubles. A single-value nested form
 * stores one double field and a multi-value form stores an array. CreateContainer chooses between
 * the two by value count or dimension, and SetDimension moves a point across them, sometimes
 * returning a different object, so its result must replace the caller's reference. Create turns a
 * list of data-member containers into a point, or into an empty NumericSeriesPointDataContainer
 * when the values are missing or too few.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Base for both shapes: stores the argument and reports numerical scales for both argument and
    /// values, while the nested classes supply Dimension and Values.
    /// </summary>
    public abstract class NumericNumericSeriesPointDataContainer : SeriesPointDataContainer {
        double argument;
        /// <summary>
        /// Dimension 1 gives a single form whose value is 0; other dimensions give a multi form
        /// with that many zeros, and a negative dimension throws OverflowException at the array
        /// allocation.
        /// </summary>
        public static NumericNumericSeriesPointDataContainer CreateContainer(double argument, int dimension) {
            if(dimension == 1)
                return new NumericSingleNumericSeriesPointDataContainer(argument);
            return new NumericMultiNumericSeriesPointDataContainer(argument, dimension);
        }
        /// <summary>
        /// A one-element array becomes a single form holding values[0]; any other length goes to
        /// the multi form, which stores the caller's array by reference.
        /// </summary>
        public static NumericNumericSeriesPointDataContainer CreateContainer(double argument, double[] values) {
            if(values.Length == 1)
                return new NumericSingleNumericSeriesPointDataContainer(argument, values[0]);
            return new NumericMultiNumericSeriesPointDataContainer(argument, values);
        }
        protected double Argument { get { return argument; } }
        public override Scale ArgumentScaleType { get { return Scale.Numerical; } }
        public override Scale ValueScaleType { get { return Scale.Numerical; } }
        public override double NumericalArgument { get { return argument; } set { argument = value; } }
        /// <summary>
        /// Uses current-culture formatting, so the same double can render with a dot or a comma as
        /// decimal separator.
        /// </summary>
        public override string QualitativeArgument { get { return argument.ToString(); } }
        public override bool IsEmpty { get { return false; } }
        public override bool IsValidArgument { get { return true; } }
        protected NumericNumericSeriesPointDataContainer(double argument) {
            this.argument = argument;
        }
        /// <summary>
        /// Requires slot 0 for the argument plus up to four value slots: Math.Min(5, Dimension + 1)
        /// gives 2 for Dimension 1, 5 for Dimension 4, and still 5 for Dimension 10. Below that
        /// count, or when isEmpty is true, it returns a value-less numeric point that keeps this
        /// dimension.
        /// </summary>
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) {
            if(isEmpty || containers.Count < Math.Min(5, Dimension + 1))
                return NumericSeriesPointDataContainer.Create(containers, Dimension);
            double argument = ((IDataMemberContainer<double>)containers[0]).Value;
            // Offset 1 skips the argument slot; the box-plot missing-numeric constant goes along
            // with the dimension, and the returned array's length selects the shape.
            double[] values = GetValues(Dimension, containers, 1, BoxPlotConventions.MissingNumericNativeValue);
            return CreateContainer(argument, values);
        }
        class NumericSingleNumericSeriesPointDataContainer : NumericNumericSeriesPointDataContainer {
            double value;
            /// <summary>
            /// Reading allocates a new single-element array each time, so callers cannot alter the
            /// value through it; writing stores element 0 and throws on an empty array.
            /// </summary>
            public override double[] Values { get { return new[] { value }; } set { this.value = value[0]; } }
            public override int Dimension { get { return 1; } }
            public NumericSingleNumericSeriesPointDataContainer(double argument) : base(argument) { }
            public NumericSingleNumericSeriesPointDataContainer(double argument, double value) : base(argument) {
                this.value = value;
            }
            public override SeriesPointDataContainer Clone() {
                return new NumericSingleNumericSeriesPointDataContainer(Argument, value);
            }
            /// <summary>
            /// Any dimension other than 1 produces a new multi form from the resized one-element
            /// array; this single instance is not modified.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                if(dimension == 1)
                    return this;
                double[] values = UpdateDimension(new double[] { value }, dimension);
                return new NumericMultiNumericSeriesPointDataContainer(Argument, values);
            }
            /// <summary>
            /// Converts to array storage without changing content: the result has Dimension 1 and
            /// holds the same value.
            /// </summary>
            public override SeriesPointDataContainer FallbackToMultivalue() {
                return new NumericMultiNumericSeriesPointDataContainer(Argument, new double[] { value });
            }
        }
        class NumericMultiNumericSeriesPointDataContainer : NumericNumericSeriesPointDataContainer {
            double[] values;
            /// <summary>
            /// Returns the live array, so changes to its elements alter this point.
            /// </summary>
            public override double[] Values { get { return values; } set { values = value; } }
            public override int Dimension { get { return values.Length; }  }
            public NumericMultiNumericSeriesPointDataContainer(double argument, int dimension) : base(argument) {
                values = new double[dimension];
            }
            public NumericMultiNumericSeriesPointDataContainer(double argument, double[] values) : base(argument) {
                this.values = values;
            }
            /// <summary>
            /// Copies into a new array so that later edits to either point's Values do not affect
            /// the other.
            /// </summary>
            public override SeriesPointDataContainer Clone() {
                double[] values = new double[this.values.Length];
                this.values.CopyTo(values, 0);
                return new NumericMultiNumericSeriesPointDataContainer(argument, values);
            }
            /// <summary>
            /// When the resized array ends up with one element, a new single form is returned and
            /// this instance keeps its old array. Otherwise the new array replaces the old one here
            /// and this instance is returned.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                double[] values = UpdateDimension(this.values, dimension);
                if(values.Length == 1)
                    return new NumericSingleNumericSeriesPointDataContainer(argument, values[0]);
                this.values = values;
                return this;
            }
        }
    }
}
