/*
 * Holds one chart point whose argument is both a text label and a TimeSpan, with TimeSpan values,
 * split into a one-value and a many-value form. The label is reported as the qualitative argument,
 * while the TimeSpan argument and values come from the TimeSpan-by-TimeSpan base. The two private
 * nested forms can only be created through the static CreateContainer overloads. SetDimension can
 * replace one form with the other, so callers must keep the instance it returns and drop the old
 * one; the label is carried across each switch.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public abstract class QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer : TimeSpanTimeSpanSeriesPointDataContainer
    {
        private readonly string stringArgument;
        /// <summary>
        /// Chooses the form from the array length: one element gives the single form, and any other
        /// length (including zero) gives the multi form. The multi form keeps the passed array
        /// itself, without copying it.
        /// </summary>
        public static QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer CreateContainer(string stringArgument, TimeSpan timeSpanArgument, TimeSpan[] values)
        {
            return
                values.Length == 1 ?
                new QualitativeTimeSpanArgSingleTimeSpanValueSeriesPointDataContainer(stringArgument, timeSpanArgument, values[0]) :
                new QualitativeTimeSpanArgMultiTimeSpanValueSeriesPointDataContainer(stringArgument, timeSpanArgument, values);
        }
        /// <summary>
        /// Builds a point with default values: dimension 1 gives a single form holding
        /// TimeSpan.Zero, and any other count gives a multi form with that many TimeSpan.Zero
        /// entries. A negative count makes the array allocation throw.
        /// </summary>
        public static QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer CreateContainer(string stringArgument, TimeSpan dateTimeArgument, int dimension)
        {
            return dimension == 1 ?
                new QualitativeTimeSpanArgSingleTimeSpanValueSeriesPointDataContainer(stringArgument, dateTimeArgument) :
                new QualitativeTimeSpanArgMultiTimeSpanValueSeriesPointDataContainer(stringArgument, dateTimeArgument, dimension);
        }
        protected string StringArgument => stringArgument;
        /// <summary>
        /// Reports the stored label instead of the TimeSpan argument's text, so the point shows on
        /// a qualitative axis under its label.
        /// </summary>
        public override string QualitativeArgument => stringArgument;
        public override bool ArgumentIsParsed => true;
        public override bool RecreateIfScaleTypeSet => true;
        protected QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer(string stringArgument, TimeSpan timeSpanArgument) : base(timeSpanArgument)
        {
            this.stringArgument = stringArgument;
        }
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty)
        {
            return null;
        }
        /// <summary>
        /// Stores exactly one value, so Dimension is fixed at 1.
        /// </summary>
        class QualitativeTimeSpanArgSingleTimeSpanValueSeriesPointDataContainer : QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer
        {
            private TimeSpan value;
            /// <summary>
            /// The getter builds a new one-element array on each call, so writing into the returned
            /// array does not change the point. The setter keeps only element 0, so an empty array
            /// throws.
            /// </summary>
            public override TimeSpan[] TimeSpanValues { get => new TimeSpan[] { value }; set => this.value = value[0]; }
            public override int Dimension => 1;
            public QualitativeTimeSpanArgSingleTimeSpanValueSeriesPointDataContainer(
                string stringArgument, TimeSpan timeSpanArgument, TimeSpan value) : base(stringArgument, timeSpanArgument)
            {
                this.value = value;
            }
            public QualitativeTimeSpanArgSingleTimeSpanValueSeriesPointDataContainer(string stringArgument, TimeSpan timeSpanArgument) : base(stringArgument, timeSpanArgument) { }
            public override SeriesPointDataContainer Clone()
            {
                var timeSpanArgument = TimeSpanArgument;
                return new QualitativeTimeSpanArgSingleTimeSpanValueSeriesPointDataContainer(StringArgument, timeSpanArgument, value);
            }
            /// <summary>
            /// Dimension 1 keeps this instance unchanged. Any other count passes the single value
            /// through UpdateDimension and moves the result into a new multi form with the same
            /// label and TimeSpan argument.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension)
            {
                if (dimension == 1)
                    return this;

                TimeSpan[] newValues = UpdateDimension(new TimeSpan[] { value }, dimension);
                return new QualitativeTimeSpanArgMultiTimeSpanValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, newValues);
            }
            public override SeriesPointDataContainer FallbackToMultivalue()
            {
                return new QualitativeTimeSpanArgMultiTimeSpanValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, new TimeSpan[] { value });
            }
        }
        /// <summary>
        /// Stores any number of values in one array, and Dimension is that array's length.
        /// </summary>
        class QualitativeTimeSpanArgMultiTimeSpanValueSeriesPointDataContainer : QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer
        {
            private TimeSpan[] values;
            /// <summary>
            /// Both accessors share the stored array with the caller, so outside edits to it change
            /// the point directly.
            /// </summary>
            public override TimeSpan[] TimeSpanValues { get => values; set => values = value; }
            public override int Dimension => values.Length;
            public QualitativeTimeSpanArgMultiTimeSpanValueSeriesPointDataContainer(string stringArgument, TimeSpan timeSpanArgument, TimeSpan[] values) : base(stringArgument, timeSpanArgument)
            {
                this.values = values;
            }
            public QualitativeTimeSpanArgMultiTimeSpanValueSeriesPointDataContainer(string stringArgument, TimeSpan timeSpanArgument, int dimension) : base(stringArgument, timeSpanArgument)
            {
                values = new TimeSpan[dimension];
            }
            public override SeriesPointDataContainer Clone()
            {
                var timeSpanArgument = TimeSpanArgument;
                // Copies the values into a new array so that the clone and the original do not
                // share storage.
                var len = values.Length;
                var newValues = new TimeSpan[len];
                var source = TimeSpanValues;
                source.CopyTo(newValues, 0);

                return new QualitativeTimeSpanArgMultiTimeSpanValueSeriesPointDataContainer(StringArgument, timeSpanArgument, newValues);
            }
            public override SeriesPointDataContainer SetDimension(int dimension)
            {
                // The result picks the form: a length of 1 gives a new single form, and any other
                // length replaces the array in place and returns this. For example, 3 values
                // resized to 1 give a new single object, while 3 resized to 5 stay in this object.
                TimeSpan[] newValues = UpdateDimension(values, dimension);
                if (newValues.Length == 1)
                    return new QualitativeTimeSpanArgSingleTimeSpanValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, newValues[0]);

                else
                {
                    values = newValues;
                    return this;
                }
            }
        }
    }
}
