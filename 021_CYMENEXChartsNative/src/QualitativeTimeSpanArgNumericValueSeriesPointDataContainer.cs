/*
 * Holds a chart point whose argument is kept both as its original text and as a parsed TimeSpan,
 * with double values. The parsed TimeSpan is handled by the
 * TimeSpanNumericSeriesPointDataContainer base, while QualitativeArgument gives back the text.
 * ArgumentIsParsed and RecreateIfScaleTypeSet report true. Two nested forms, one storing a single
 * double and one storing an array, are selected by CreateContainer and exchanged by SetDimension,
 * whose returned object must replace the caller's reference.
 */
namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Contributes the original argument text and a generic Clone on top of its base; value storage
    /// and Dimension are supplied by the nested forms.
    /// </summary>
    public abstract class QualitativeTimeSpanArgNumericValueSeriesPointDataContainer : TimeSpanNumericSeriesPointDataContainer {
        /// <summary>
        /// Set only by the constructor and surfaced unchanged through QualitativeArgument and
        /// StringArgument.
        /// </summary>
        readonly string stringArgument;
        /// <summary>
        /// A single value selects the single form with values[0]. Any other length selects the
        /// multi form, which keeps the passed array as its own storage, so the two stay linked.
        /// </summary>
        public static QualitativeTimeSpanArgNumericValueSeriesPointDataContainer CreateContainer(string stringArgument, System.TimeSpan timeSpanArgument, double[] values) {
            if(values.Length == 1)
                return new QualitativeTimeSpanArgSingleNumericValueSeriesPointDataContainer(stringArgument, timeSpanArgument, values[0]);
            return new QualitativeTimeSpanArgMultiNumericValueSeriesPointDataContainer(stringArgument, timeSpanArgument, values);
        }
        /// <summary>
        /// Dimension 1 gives a single form whose value is 0; other dimensions give a multi form of
        /// that many zeros, and a negative dimension throws OverflowException.
        /// </summary>
        public static QualitativeTimeSpanArgNumericValueSeriesPointDataContainer CreateContainer(string stringArgument, System.TimeSpan timeSpanArgument, int dimension) {
            if(dimension == 1)
                return new QualitativeTimeSpanArgSingleNumericValueSeriesPointDataContainer(stringArgument, timeSpanArgument);
            return new QualitativeTimeSpanArgMultiNumericValueSeriesPointDataContainer(stringArgument, timeSpanArgument, dimension);
        }
        protected string StringArgument { get { return stringArgument; } }
        public override string QualitativeArgument { get { return stringArgument; } }
        public override bool ArgumentIsParsed { get { return true; } }
        public override bool RecreateIfScaleTypeSet { get { return true; } }
        /// <summary>
        /// The TimeSpan is passed to the base constructor, and only the text is kept here.
        /// </summary>
        protected QualitativeTimeSpanArgNumericValueSeriesPointDataContainer(string stringArgument, System.TimeSpan timeSpanArgument) : base(timeSpanArgument) {
            this.stringArgument = stringArgument;
        }
        /// <summary>
        /// Copies Values into a new array and lets CreateContainer pick the shape again from the
        /// copy's length, so a one-value point comes back as a single form and a three-value point
        /// as a multi form.
        /// </summary>
        public override SeriesPointDataContainer Clone() {
            double[] values = Values;
            double[] clone = new double[values.Length];
            values.CopyTo(clone, 0);
            return CreateContainer(stringArgument, TimeSpanArgument, clone);
        }
        public override SeriesPointDataContainer Create(System.Collections.Generic.List<IDataMemberContainer> containers, bool isEmpty) {
            return null;
        }
        class QualitativeTimeSpanArgSingleNumericValueSeriesPointDataContainer : QualitativeTimeSpanArgNumericValueSeriesPointDataContainer {
            double value;
            /// <summary>
            /// A new one-element array is built per read, so mutating it does not reach this point;
            /// the setter keeps element 0 and throws for an empty array.
            /// </summary>
            public override double[] Values { get { return new[] { value }; } set { this.value = value[0]; } }
            public override int Dimension { get { return 1; } }
            public QualitativeTimeSpanArgSingleNumericValueSeriesPointDataContainer(string stringArgument, System.TimeSpan timeSpanArgument) : base(stringArgument, timeSpanArgument) { }
            public QualitativeTimeSpanArgSingleNumericValueSeriesPointDataContainer(string stringArgument, System.TimeSpan timeSpanArgument, double value) : base(stringArgument, timeSpanArgument) {
                this.value = value;
            }
            /// <summary>
            /// Rebuilds a single form directly from the text, the TimeSpan and the value, without
            /// going through an array.
            /// </summary>
            public override SeriesPointDataContainer Clone() {
                return new QualitativeTimeSpanArgSingleNumericValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, value);
            }
            /// <summary>
            /// Returns this for dimension 1. Otherwise it returns a new multi form built from the
            /// one-element array resized by UpdateDimension, and this instance is unchanged.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                if(dimension == 1)
                    return this;
                double[] values = UpdateDimension(new double[] { value }, dimension);
                return new QualitativeTimeSpanArgMultiNumericValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, values);
            }
            /// <summary>
            /// Produces a multi form with the same value in a one-element array; Dimension remains
            /// 1.
            /// </summary>
            public override SeriesPointDataContainer FallbackToMultivalue() {
                return new QualitativeTimeSpanArgMultiNumericValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, new double[] { value });
            }
        }
        class QualitativeTimeSpanArgMultiNumericValueSeriesPointDataContainer : QualitativeTimeSpanArgNumericValueSeriesPointDataContainer {
            double[] values;
            /// <summary>
            /// The getter shares the stored array, so element writes change this point.
            /// </summary>
            public override double[] Values { get { return values; } set { values = value; } }
            public override int Dimension { get { return values.Length; }  }
            public QualitativeTimeSpanArgMultiNumericValueSeriesPointDataContainer(string stringArgument, System.TimeSpan timeSpanArgument, int dimension) : base(stringArgument, timeSpanArgument) {
                values = new double[dimension];
            }
            public QualitativeTimeSpanArgMultiNumericValueSeriesPointDataContainer(string stringArgument, System.TimeSpan timeSpanArgument, double[] values) : base(stringArgument, timeSpanArgument) {
                this.values = values;
            }
            /// <summary>
            /// The copy gives the clone its own storage, so later edits to one point's Values do
            /// not reach the other.
            /// </summary>
            public override SeriesPointDataContainer Clone() {
                double[] values = Values;
                double[] clone = new double[values.Length];
                values.CopyTo(clone, 0);
                return new QualitativeTimeSpanArgMultiNumericValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, clone);
            }
            /// <summary>
            /// If UpdateDimension leaves one element, a new single form is returned and this
            /// instance is not modified. Otherwise the resized array is stored here and this
            /// instance is returned.
            /// </summary>
            public override SeriesPointDataContainer SetDimension(int dimension) {
                double[] values = UpdateDimension(this.values, dimension);
                if(values.Length == 1)
                    return new QualitativeTimeSpanArgSingleNumericValueSeriesPointDataContainer(StringArgument, TimeSpanArgument, values[0]);
                this.values = values;
                return this;
            }
        }
    }
}
