/*
 * Splits a time interval into back-to-back pieces of one fixed length, set at construction. It
 * starts at the interval's start as rounded by RoundToStart and stops once the rounded end is
 * reached.
 */
using System;
using System.Collections.Generic;
#region SupressCodeAnalysisWarnings
#pragma warning disable 1591
#endregion
namespace CYMENEX.XtraScheduler {
    #region FixedDurationIntervalCollection
    public abstract class FixedDurationIntervalCollection : DiscreteIntervalCollection {
        TimeSpan duration;
        protected FixedDurationIntervalCollection(TimeSpan duration) {
            this.duration = duration;
        }
        protected internal override List<TimeInterval> SplitByDiscreteIntervals(TimeInterval interval) {
            List<TimeInterval> result = new List<TimeInterval>();
            DateTime startDate = RoundToStart(interval);
            DateTime endDate = RoundToEnd(interval);
            // The do-while always adds at least one piece, even when the rounded end is not after
            // the rounded start.
            do {
                // Near DateTime.MaxValue the piece is shortened to the span that remains, so
                // adding it to startDate cannot overflow.
                TimeSpan cutDuration = DateTime.MaxValue - startDate;
                TimeSpan currentDuration = cutDuration < duration ? cutDuration : duration;
                result.Add(new TimeInterval(startDate, currentDuration));
                startDate += currentDuration;
            } while (startDate < endDate);
            return result;
        }
    }
    #endregion
}
