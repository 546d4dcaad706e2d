/*
 * Holds one chart point whose argument and values are both TimeSpans, as private one-value and
 * many-value forms. The forms are picked by the value count in CreateContainer. Create reads the
 * argument from the first data-member container and the values from the ones after it, falling
 * back to an empty TimeSpan point when the input is empty or short. The qualitative label variant
 * derives from this class, so these members also back that type. SetDimension can return a new
 * object of the other form.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public abstract class TimeSpanTimeSpanSeriesPointDataContainer : SeriesPointDataContainer
    {
        private TimeSpan argument;
        /// <summary>
        /// One value gives the single form; any other length gives the multi form, which stores the
        /// array itself.
        /// </summary>
        public static TimeSpanTimeSpanSeriesPointDataContainer CreateContainer(TimeSpan argument, TimeSpan[] values)
        {
            return
                values.Length == 1 ? new TimeSpanSingleTimeSpanSeriesPointDataContainer(argument, values[0]) :
                new TimeSpanMultiTimeSpanSeriesPointDataContainer(argument, values);
        }
        /// <summary>
        /// Dimension 1 gives a single form with TimeSpan.Zero; other counts give that many
        /// TimeSpan.Zero entries.
        /// </summary>
        public static TimeSpanTimeSpanSeriesPointDataContainer CreateContainer(TimeSpan argument, int dimension)
        {
            return dimension == 1 ?
                new TimeSpanSingleTimeSpanSeriesPointDataContainer(argument) :
                new TimeSpanMultiTimeSpanSeriesPointDataContainer(argument, dimension);
        }
        protected TimeSpan Argument => argument;
        public override Scale ArgumentScaleType => Scale.TimeSpan;
        public override Scale ValueScaleType => Scale.TimeSpan;
        public override TimeSpan TimeSpanArgument { get => argument; set => argument = value; }
        public override string QualitativeArgument => argument.ToString();
        public override bool IsEmpty => false;
        public override bool IsValidArgument => true;
        protected TimeSpanTimeSpanSeriesPointDataContainer(TimeSpan argument)
        {
            this.argument = argument;
        }
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty)
        {
            // The minimum is the argument plus Dimension values, capped at 5 containers. For
            // example, Dimension 2 needs 3 containers and Dimension 8 needs 5. A shorter list, or
            // isEmpty, yields an empty placeholder keeping this Dimension.
            if (isEmpty || containers.Count < Math.Min(5, Dimension + 1))
                return TimeSpanSeriesPointDataContainer.Create(containers, Dimension);

            TimeSpan argument = ((IDataMemberContainer<TimeSpan>)containers[0]).Value;
            // Values come from index 1 onward, with the box-plot missing-TimeSpan constant passed
            // to GetValues. The array length then decides between the single and multi forms.
            TimeSpan[] values = GetValues<TimeSpan>(Dimension, containers, 1, BoxPlotConventions.MissingTimeSpanNativeValue);
            return CreateContainer(argument, values);
        }
        class TimeSpanSingleTimeSpanSeriesPointDataContainer : TimeSpanTimeSpanSeriesPointDataContainer
        {
            private TimeSpan value;
            /// <summary>
            /// The getter wraps the value in a new array on each call, so edits to the result are
            /// not kept. The setter stores element 0 only.
            /// </summary>
            public override TimeSpan[] TimeSpanValues { get => new TimeSpan[] { value }; set => this.value = value[0]; }
            public override int Dimension => 1;
            public TimeSpanSingleTimeSpanSeriesPointDataContainer(TimeSpan argument, TimeSpan value) : base(argument)
            {
                this.value = value;
            }
            public TimeSpanSingleTimeSpanSeriesPointDataContainer(TimeSpan argument) : base(argument) { }
            public override SeriesPointDataContainer SetDimension(int dimension)
            {
                // Dimension 1 returns this; other counts expand the value through UpdateDimension
                // into a new multi form with the same argument.
                if (dimension == 1)
                    return this;

                TimeSpan[] newValues = UpdateDimension(new TimeSpan[] { value }, dimension);
                return new TimeSpanMultiTimeSpanSeriesPointDataContainer(Argument, newValues);
            }
            public override SeriesPointDataContainer Clone()
            {
                return new TimeSpanSingleTimeSpanSeriesPointDataContainer(Argument, value);
            }
            public override SeriesPointDataContainer FallbackToMultivalue()
            {
                return new TimeSpanMultiTimeSpanSeriesPointDataContainer(Argument, new TimeSpan[] { value });
            }
        }
        class TimeSpanMultiTimeSpanSeriesPointDataContainer : TimeSpanTimeSpanSeriesPointDataContainer
        {
            private TimeSpan[] values;
            /// <summary>
            /// The stored array is handed out and taken in as is, so outside edits change this
            /// point.
            /// </summary>
            public override TimeSpan[] TimeSpanValues { get => values; set => values = value; }
            public override int Dimension => values.Length;
            public TimeSpanMultiTimeSpanSeriesPointDataContainer(TimeSpan argument, TimeSpan[] values) : base(argument)
            {
                this.values = values;
            }
            public TimeSpanMultiTimeSpanSeriesPointDataContainer(TimeSpan argument, int dimension) : base(argument)
            {
                values = new TimeSpan[dimension];
            }
            public override SeriesPointDataContainer SetDimension(int dimension)
            {
                // A resized length of 1 turns into a new single form. Otherwise the new array
                // replaces the old one in this object, which is returned.
                TimeSpan[] newValues = UpdateDimension(values, dimension);
                if (newValues.Length == 1)
                    return new TimeSpanSingleTimeSpanSeriesPointDataContainer(Argument, newValues[0]);

                else
                {
                    values = newValues;
                    return this;
                }
            }
            public override SeriesPointDataContainer Clone()
            {
                // Copies the values so that the clone does not share the array that the getter
                // exposes.
                var newValues = new TimeSpan[values.Length];
                values.CopyTo(newValues, 0);
                return new TimeSpanMultiTimeSpanSeriesPointDataContainer(argument, newValues);
            }
        }
    }
}
