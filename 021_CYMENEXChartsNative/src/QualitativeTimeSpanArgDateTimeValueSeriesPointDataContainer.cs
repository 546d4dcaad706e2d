/*
 * Holds a chart point whose argument is kept both as its original text and as a parsed TimeSpan,
 * with DateTime values. The TimeSpan goes to the TimeSpanDateTimeSeriesPointDataContainer base,
 * and QualitativeArgument returns the stored text. ArgumentIsParsed and RecreateIfScaleTypeSet
 * both report true. A single-value and a multi-value nested form are chosen by CreateContainer and
 * swapped by SetDimension, which can return a different instance than the one called.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Adds only the original argument text to its base; TimeSpanArgument, used throughout the
    /// nested forms, comes from the base chain, and the values live in the nested classes.
    /// </summary>
    public abstract class QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer : TimeSpanDateTimeSeriesPointDataContainer {
        /// <summary>
        /// Original argument text, assigned once in the constructor and returned unchanged as
        /// QualitativeArgument.
        /// </summary>
        readonly string stringArgument;
        /// <summary>
        /// One value gives the single form holding values[0]; any other length gives the multi
        /// form, which stores this same array, so the caller's later edits show through
        /// DateTimeValues.
        /// </summary>
        public static QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer CreateContainer(string stringArgument, System.TimeSpan timeSpanArgument, DateTime[] values) {
            if(values.Length == 1)
                return new QualitativeTimeSpanArgSingleDateTimeValueSeriesPointDataContainer(stringArgument, timeSpanArgument, values[0]);
            return new QualitativeTimeSpanArgMultiDateTimeValueSeriesPointDataContainer(stringArgument, timeSpanArgument, values);
        }
        /// <summary>
        /// Dimension 1 gives a single form with a default DateTime; any other dimension gives a
        /// multi form of that many DateTime.MinValue entries.
        /// </summary>
        public static QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer CreateContainer(string stringArgument, System.TimeSpan timeSpanArgument, int dimension) {
            if(dimension == 1)
                return new QualitativeTimeSpanArgSingleDateTimeValueSeriesPointDataContainer(stringArgument, timeSpanArgument);
            return new QualitativeTimeSpanArgMultiDateTimeValueSeriesPointDataContainer(stringArgument, timeSpanArgument, dimension);
        }
        protected string StringArgument { get { return stringArgument; } }
        public override string QualitativeArgument { get { return stringArgument; } }
        public override bool ArgumentIsParsed { get { return true; } }
        public override bool RecreateIfScaleTypeSet { get { return true; } }
        /// <summary>
        /// Only the text is stored at this level; the parsed TimeSpan is handed to the base
        /// constructor.
        /// </summary>
        protected QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer(string stringArgument, System.TimeSpan timeSpanArgument) : base(timeSpanArgument) {
            this.stringArgument = stringArgument;
        }
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) {
            return null;
        }
        class QualitativeTimeSpanArgSingleDateTimeValueSeriesPointDataContainer : QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer {
            DateTime value;
            /// <summary>
            /// Reads return a fresh one-element array, so editing it does not change the stored
            /// value; writes keep element 0 and throw when given an empty array.
            /// </summary>
            public override DateTime[] DateTimeValues { get { return new[] { value }; } set { this.value = value[0]; } }
            public override int Dimension { get { return 1; } }
            public QualitativeTimeSpanArgSingleDateTimeValueSeriesPointDataContainer(string stringArgument, System.TimeSpan timeSpanArgument, DateTime value) : base(stringArgument, timeSpanArgument) {
                this.value = value;
            }
            public QualitativeTimeSpanArgSingleDateTimeValueSeriesPointDataContainer(string stringArgument, System.TimeSpan dateTimeArgument) : base(stringArgument, dateTimeArgument) { }
            /// <summary>
            /// Both argument forms and the DateTime value are copied; none of them is a mutable
            /// reference, so the clone is independent.
            /// </summary>
            public override SeriesPointDataContainer Clone() {
                return new QualitativeTimeSpanArgSingleDateTimeValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, value);
            }
            /// <summary>
            /// Dimension 1 returns this. Any other dimension resizes a one-element array through
            /// UpdateDimension and returns a new multi form carrying the same text and TimeSpan,
            /// while this instance stays as it was.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                if(dimension == 1)
                    return this;
                DateTime[] values = UpdateDimension(new DateTime[] { value }, dimension);
                return new QualitativeTimeSpanArgMultiDateTimeValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, values);
            }
            /// <summary>
            /// Switches to array storage with the same single value, keeping both argument forms
            /// and a Dimension of 1.
            /// </summary>
            public override SeriesPointDataContainer FallbackToMultivalue() {
                return new QualitativeTimeSpanArgMultiDateTimeValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, new DateTime[] { value });
            }
        }
        class QualitativeTimeSpanArgMultiDateTimeValueSeriesPointDataContainer : QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer {
            DateTime[] values;
            /// <summary>
            /// Returns the stored array itself, so element writes alter this point.
            /// </summary>
            public override DateTime[] DateTimeValues { get { return values; } set { values = value; } }
            public override int Dimension { get { return values.Length; } }
            public QualitativeTimeSpanArgMultiDateTimeValueSeriesPointDataContainer(string stringArgument, System.TimeSpan dateTimeArgument, DateTime[] values) : base(stringArgument, dateTimeArgument) {
                this.values = values;
            }
            public QualitativeTimeSpanArgMultiDateTimeValueSeriesPointDataContainer(string stringArgument, System.TimeSpan dateTimeArgument, int dimension) : base(stringArgument, dateTimeArgument) {
                values = new DateTime[dimension];
            }
            /// <summary>
            /// The array is read through DateTimeValues, which here is the stored array, and copied
            /// so that the clone's storage is separate.
            /// </summary>
            public override SeriesPointDataContainer Clone() {
                DateTime[] values = DateTimeValues;
                DateTime[] clone = new DateTime[values.Length];
                values.CopyTo(clone, 0);
                return new QualitativeTimeSpanArgMultiDateTimeValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, clone);
            }
            /// <summary>
            /// A one-element result becomes a new single form, and this instance keeps its previous
            /// array. Otherwise the resized array replaces the stored one and this instance is
            /// returned.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                DateTime[] values = UpdateDimension(this.values, dimension);
                if(values.Length == 1)
                    return new QualitativeTimeSpanArgSingleDateTimeValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, values[0]);
                this.values = values;
                return this;
            }
        }
    }
}
