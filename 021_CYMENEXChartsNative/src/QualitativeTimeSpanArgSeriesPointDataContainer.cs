/*
 * Represents a point with a TimeSpan argument and no stored values. It keeps the original argument
 * text next to the parsed TimeSpan, while the TimeSpanSeriesPointDataContainer base holds the
 * parsed TimeSpan and the dimension. QualitativeArgument returns the text.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class QualitativeTimeSpanArgSeriesPointDataContainer : TimeSpanSeriesPointDataContainer {
        readonly string stringArgument;
        public override string QualitativeArgument { get { return stringArgument; } }
        public override bool ArgumentIsParsed { get { return true; } }
        public override bool RecreateIfScaleTypeSet { get { return true; } }
        public QualitativeTimeSpanArgSeriesPointDataContainer(string stringArgument, System.TimeSpan TimeSpanArgument, int dimension) : base(TimeSpanArgument, dimension) {
            this.stringArgument = stringArgument;
        }
        /// <summary>
        /// The copy carries the same text, TimeSpan and Dimension; there are no values to copy.
        /// </summary>
        public override SeriesPointDataContainer Clone() {
            return new QualitativeTimeSpanArgSeriesPointDataContainer(stringArgument, TimeSpanArgument, Dimension);
        }
        public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) {
            return null;
        }
    }
}
