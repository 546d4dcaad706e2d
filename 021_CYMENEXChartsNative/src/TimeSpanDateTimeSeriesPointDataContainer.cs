/*
 * Holds one chart point with a TimeSpan argument and DateTime values, in a private one-value form
 * and a private many-value form. The base picks a form by value count through CreateContainer.
 * Create rebuilds a point from data-member containers: element 0 is read as the argument and the
 * values are taken from element 1 onward. When the input is marked empty or too short, it falls
 * back to an empty TimeSpan point instead. SetDimension may return a different object, so callers
 * must use the instance it returns.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public abstract class TimeSpanDateTimeSeriesPointDataContainer : SeriesPointDataContainer
    {
        private TimeSpan argument;
        /// <summary>
        /// A one-element array gives the single form, and any other length gives the multi form,
        /// which keeps the array without copying it.
        /// </summary>
        public static TimeSpanDateTimeSeriesPointDataContainer CreateContainer(TimeSpan argument, DateTime[] values)
        {
            return values.Length == 1 ? new TimeSpanSingleDateTimeSeriesPointDataContainer(argument, values[0]) : new TimeSpanMultiDateTimeSeriesPointDataContainer(argument, values);
        }
        /// <summary>
        /// Dimension 1 gives the single form with a default DateTime value; any other count gives
        /// that many default entries.
        /// </summary>
        public static TimeSpanDateTimeSeriesPointDataContainer CreateContainer(TimeSpan argument, int dimension)
        {
            return dimension == 1 ? new TimeSpanSingleDateTimeSeriesPointDataContainer(argument) : new TimeSpanMultiDateTimeSeriesPointDataContainer(argument, dimension);
        }
        protected TimeSpan Argument => argument;
        public override Scale ArgumentScaleType => Scale.TimeSpan;
        public override Scale ValueScaleType => Scale.DateTime;
        public override TimeSpan TimeSpanArgument { get => argument; set => argument = value; }
        public override string QualitativeArgument => argument.ToString();
        public override bool IsEmpty => false;
        public override bool IsValidArgument => true;
        protected TimeSpanDateTimeSeriesPointDataContainer(TimeSpan argument)
        {
            this.argument = argument;
        }
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty)
        {
            // The point needs its argument plus up to Dimension values, with the requirement
            // capped at 5 containers. For example, Dimension 1 needs 2 containers and Dimension 3
            // needs 4, while Dimension 6 needs only min(5, 7) = 5. With fewer containers, or when
            // isEmpty is set, an empty TimeSpan point of the same dimension is returned.
            if (isEmpty || containers.Count < Math.Min(5, Dimension + 1))
                return TimeSpanSeriesPointDataContainer.Create(containers, Dimension);
            TimeSpan argument = ((IDataMemberContainer<TimeSpan>)containers[0]).Value;
            // Reads Dimension DateTime values starting at index 1, passing the box-plot
            // missing-DateTime constant to GetValues. The length of the result then chooses the
            // single or multi form.
            DateTime[] values = GetValues<DateTime>(Dimension, containers, 1, BoxPlotConventions.MissingDateTimeNativeValue);
            return CreateContainer(argument, values);
        }
        class TimeSpanSingleDateTimeSeriesPointDataContainer : TimeSpanDateTimeSeriesPointDataContainer
        {
            private DateTime value;
            /// <summary>
            /// The getter returns a new one-element array each time, so edits to it are lost. The
            /// setter keeps only element 0.
            /// </summary>
            public override DateTime[] DateTimeValues { get => new DateTime[] { value }; set => this.value = value[0]; }
            public override int Dimension => 1;
            public TimeSpanSingleDateTimeSeriesPointDataContainer(TimeSpan argument) : base(argument) { }
            public TimeSpanSingleDateTimeSeriesPointDataContainer(TimeSpan argument, DateTime value) : base(argument)
            {
                this.value = value;
            }
            public override SeriesPointDataContainer Clone()
            {
                return new TimeSpanSingleDateTimeSeriesPointDataContainer(Argument, value);
            }
            public override SeriesPointDataContainer SetDimension(int dimension)
            {
                // Dimension 1 keeps this object. Other counts resize the single value with
                // UpdateDimension and move it into a new multi form.
                if (dimension == 1)
                    return this;

                DateTime[] newValues = UpdateDimension(new DateTime[] { value }, dimension);
                return new TimeSpanMultiDateTimeSeriesPointDataContainer(argument, newValues);
            }
            public override SeriesPointDataContainer FallbackToMultivalue()
            {
                return new TimeSpanMultiDateTimeSeriesPointDataContainer(Argument, new DateTime[] { value });
            }
        }
        class TimeSpanMultiDateTimeSeriesPointDataContainer : TimeSpanDateTimeSeriesPointDataContainer
        {
            private DateTime[] values;
            public override DateTime[] DateTimeValues { get => values; set => values = value; }
            public override int Dimension => values.Length;
            public TimeSpanMultiDateTimeSeriesPointDataContainer(TimeSpan argument, int dimension) : base(argument)
            {
                values = new DateTime[dimension];
            }
            public TimeSpanMultiDateTimeSeriesPointDataContainer(TimeSpan argument, DateTime[] values) : base(argument)
            {
                this.values = values;
            }
            public override SeriesPointDataContainer SetDimension(int dimension)
            {
                // A resized length of 1 produces a new single form; any other length replaces the
                // array in place and returns this.
                DateTime[] newValues = UpdateDimension(values, dimension);
                if (newValues.Length == 1)
                    return new TimeSpanSingleDateTimeSeriesPointDataContainer(Argument, newValues[0]);
                else
                {
                    values = newValues;
                    return this;
                }
            }
            public override SeriesPointDataContainer Clone()
            {
                // The copy gives the clone its own array, because the getter exposes the stored
                // array directly.
                var newValues = new DateTime[values.Length];
                values.CopyTo(newValues, 0);
                return new TimeSpanMultiDateTimeSeriesPointDataContainer(Argument, newValues);
            }
        }
    }
}
