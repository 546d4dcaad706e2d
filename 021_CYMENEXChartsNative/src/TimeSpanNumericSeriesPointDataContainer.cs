/*
 * Holds one chart point with a TimeSpan argument and numeric double values, as a one-value or a
 * many-value private form chosen by CreateContainer. Create turns data-member containers into a
 * point, taking element 0 as the argument and the values from index 1 onward. It falls back to an
 * empty TimeSpan point when the input is empty or has too few entries. SetDimension can switch
 * between the two forms, so the returned object replaces the caller's reference.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public abstract class TimeSpanNumericSeriesPointDataContainer : SeriesPointDataContainer
    {
        private TimeSpan argument;
        /// <summary>
        /// Dimension 1 gives a single form holding 0; other counts give a zero-filled array of that
        /// length.
        /// </summary>
        public static TimeSpanNumericSeriesPointDataContainer CreateContainer(TimeSpan argument, int dimension)
        {
            return dimension == 1 ? new TimeSpanSingleNumericSeriesPointDataContainer(argument) : new TimeSpanMultiNumericSeriesPointDataContainer(argument, dimension);
        }
        public static TimeSpanNumericSeriesPointDataContainer CreateContainer(TimeSpan argument, double[] values)
        {
            // Length 1 selects the single form; other lengths, zero included, keep the given array
            // uncopied in the multi form.
            return values.Length == 1 ? new TimeSpanSingleNumericSeriesPointDataContainer(argument, values[0]) : new TimeSpanMultiNumericSeriesPointDataContainer(argument, values);
        }
        protected TimeSpan Argument => argument;
        public override Scale ArgumentScaleType => Scale.TimeSpan;
        public override Scale ValueScaleType => Scale.Numerical;
        public override TimeSpan TimeSpanArgument { get => argument; set => argument = value; }
        public override string QualitativeArgument => argument.ToString();
        public override bool IsEmpty => false;
        public override bool IsValidArgument => true;
        protected TimeSpanNumericSeriesPointDataContainer(TimeSpan argument)
        {
            this.argument = argument;
        }
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty)
        {
            // Requires min(5, Dimension + 1) containers. For example, a single-value point needs
            // the argument plus 1 value, i.e. 2 containers, and a 4-value point needs 5.
            // Otherwise, or when isEmpty is set, an empty placeholder with this Dimension is
            // returned.
            if (isEmpty || containers.Count < Math.Min(5, Dimension + 1))
                return TimeSpanSeriesPointDataContainer.Create(containers, Dimension);
            TimeSpan argument = ((IDataMemberContainer<TimeSpan>)containers[0]).Value;
            // The box-plot missing-numeric constant is passed to GetValues along with the count
            // and start index 1. The resulting array length then picks the form.
            double[] values = GetValues<Double>(Dimension, containers, 1, BoxPlotConventions.MissingNumericNativeValue);
            return CreateContainer(argument, values);
        }
        class TimeSpanSingleNumericSeriesPointDataContainer : TimeSpanNumericSeriesPointDataContainer
        {
            private double value;
            /// <summary>
            /// Each read allocates a fresh one-element array, so writing to it does not reach the
            /// stored value. A write keeps element 0 only.
            /// </summary>
            public override double[] Values { get => new double[] { value }; set => this.value = value[0]; }
            public override int Dimension => 1;
            public TimeSpanSingleNumericSeriesPointDataContainer(TimeSpan argument) : base(argument) { }
            public TimeSpanSingleNumericSeriesPointDataContainer(TimeSpan argument, double value) : base(argument)
            {
                this.value = value;
            }
            public override SeriesPointDataContainer Clone()
            {
                return new TimeSpanSingleNumericSeriesPointDataContainer(Argument, value);
            }
            public override SeriesPointDataContainer SetDimension(int dimension)
            {
                // Unchanged at dimension 1; otherwise the single value is expanded with
                // UpdateDimension into a new multi form.
                if (dimension == 1)
                    return this;

                double[] newValues = UpdateDimension(new double[] { value }, dimension);
                return new TimeSpanMultiNumericSeriesPointDataContainer(argument, newValues);
            }
            public override SeriesPointDataContainer FallbackToMultivalue()
            {
                return new TimeSpanMultiNumericSeriesPointDataContainer(Argument, new double[] { value });
            }
        }
        class TimeSpanMultiNumericSeriesPointDataContainer : TimeSpanNumericSeriesPointDataContainer
        {
            private double[] values;
            /// <summary>
            /// Reads and writes share the caller's array instead of copying it.
            /// </summary>
            public override double[] Values { get => values; set => values = value; }
            public override int Dimension => values.Length;
            public TimeSpanMultiNumericSeriesPointDataContainer(TimeSpan argument, int dimension) : base(argument)
            {
                values = new double[dimension];
            }
            public TimeSpanMultiNumericSeriesPointDataContainer(TimeSpan argument, double[] values) : base(argument)
            {
                this.values = values;
            }
            public override SeriesPointDataContainer Clone()
            {
                var newValues = new double[values.Length];
                values.CopyTo(newValues, 0);
                return new TimeSpanMultiNumericSeriesPointDataContainer(Argument, newValues);
            }
            public override SeriesPointDataContainer SetDimension(int dimension)
            {
                double[] newValues = UpdateDimension(values, dimension);
                // Shrinking to 1 returns a new single object. Any other result length is stored in
                // this object, which is returned, so callers must always take the return value.
                if (newValues.Length == 1)
                    return new TimeSpanSingleNumericSeriesPointDataContainer(Argument, newValues[0]);
                else
                {
                    values = newValues;
                    return this;
                }
            }
        }
    }
}
