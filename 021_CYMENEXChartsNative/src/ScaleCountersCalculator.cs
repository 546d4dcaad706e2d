/*
 * Infers an argument scale type for a series from per-scale tallies of its points' argument
 * scales, for the X argument or the second (Y) argument. The tallies are either rebuilt from the
 * whole point collection or adjusted incrementally from insert, remove and reset updates, with a
 * full recount when a removal cannot be applied safely. DetectScale then reads the tallies,
 * resolves an Auto user setting to a concrete scale and pushes the result to the series for the
 * subclass's axis group.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    #region ScaleCountersCalculatorBase
    public abstract class ScaleCountersCalculatorBase
    {
        /// <summary>
        /// Holds a key for every Scale value, so the indexers below never miss a key.
        /// </summary>
        readonly Dictionary<Scale, int> scaleCounters = new Dictionary<Scale, int>();
        readonly ISeries series;
        /// <summary>
        /// True after DetectScale when the user chose Auto and no point gave a scale, so Numerical
        /// was used as a fallback.
        /// </summary>
        bool noArgumentScaleType;
        protected abstract AxisGroup AxisGroup { get; }
        protected abstract Scale UserScaleType { get; }
        protected abstract bool CountScaleCounter(RefinedPoint point, int value);
        protected ISeries Series { get { return series; } }
        public bool NoArgumentScaleType { get { return noArgumentScaleType; } }
        public Dictionary<Scale, int> ScaleCounters { get { return scaleCounters; } }

        protected ScaleCountersCalculatorBase(ISeries series) {
            this.series = series;
            ResetScaleCounters(); 
        }
        void ResetScaleCounters() {
            foreach (Scale scale in Enum.GetValues(typeof(Scale)))
                scaleCounters[scale] = 0;
        }
        /// <summary>
        /// Leaves non-Auto scales untouched. Example: three DateTime points alone give DateTime,
        /// while one DateTime and two Numerical give Qualitative; all-zero tallies return Auto.
        /// </summary>
        Scale DetectScaleWithCounters(Dictionary<Scale, int> counter, Scale initialScale) {
            if (initialScale == Scale.Auto) {
                if (counter[Scale.Qualitative] != 0 ||
                    (counter[Scale.DateTime] != 0 && counter[Scale.Numerical] != 0) ||
                    (counter[Scale.TimeSpan] != 0 && counter[Scale.Numerical] != 0) ||
                    (counter[Scale.DateTime] != 0 && counter[Scale.TimeSpan] != 0))
                    return Scale.Qualitative;
                if (counter[Scale.DateTime] != 0)
                    return Scale.DateTime;
                if (counter[Scale.Numerical] != 0)
                    return Scale.Numerical;
                if (counter[Scale.TimeSpan] != 0)
                    return Scale.TimeSpan;
            }
            return initialScale;
        }
        /// <summary>
        /// Returns false without changing anything when a decrement arrives while some other scale
        /// still has a nonzero tally, since the removed point's share cannot then be trusted;
        /// callers answer by recounting.
        /// </summary>
        protected bool CountScaleCounter(Scale scale, int value) {
            bool allZeroExceptCurrentScale = true;
            foreach (Scale scaleCounterKey in ScaleCounters.Keys) {
                if (scaleCounterKey == scale) continue;
                if (ScaleCounters[scaleCounterKey] != 0) {
                    allZeroExceptCurrentScale = false;
                    break;
                }
            }
            // Example: DateTime 2, others 0, removing one DateTime gives 1 and true; DateTime 2,
            // Numerical 1 makes the same removal return false.
            if ((value > 0) || allZeroExceptCurrentScale) {
                ScaleCounters[scale] += value;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Full recount: every point adds one to the tally of its own argument scale.
        /// </summary>
        public void UpdateScaleCounters(RefinedPointCollectionBase points) {
            ResetScaleCounters();
            for (int i = 0; i < points.Count; i++)
                CountScaleCounter(points[i], 1);
        }
        public void UpdateScaleCounters(RefinedPointCollectionBase points, RefinedSeriesPointsUpdateInfo pointsUpdateInfo) {
            switch (pointsUpdateInfo.Operation) {
                case ChartCollectionOperation.Reset:
                    // Reset only zeroes the tallies; the next updates or a full recount refill
                    // them.
                    ResetScaleCounters();
                    break;
                case ChartCollectionOperation.InsertItem: {
                        RefinedPoint[] addedItems = pointsUpdateInfo.AffectedPoints;
                        for (int j = 0; j < addedItems.Length; j++)
                            CountScaleCounter(addedItems[j], 1);
                        break;
                    }
                case ChartCollectionOperation.RemoveItem: {
                        RefinedPoint[] removedItems = pointsUpdateInfo.AffectedPoints;
                        for (int j = 0; j < removedItems.Length; j++)
                            if (!CountScaleCounter(removedItems[j], -1)) {
                                UpdateScaleCounters(points);
                                break;
                            }
                        break;
                    }
            }
        }
        /// <summary>
        /// Applies a batch of updates in order; a refused removal recounts from the current
        /// collection and ends the whole batch.
        /// </summary>
        public void UpdateScaleCounters(RefinedPointCollectionBase points, ICollection<RefinedSeriesPointsUpdateInfo> updates) {
            foreach (RefinedSeriesPointsUpdateInfo pointsUpdateInfo in updates) {
                switch (pointsUpdateInfo.Operation) {
                    case ChartCollectionOperation.Reset:
                        ResetScaleCounters();
                        break;
                    case ChartCollectionOperation.InsertItem: {
                            RefinedPoint[] addedItems = pointsUpdateInfo.AffectedPoints;
                            for (int j = 0; j < addedItems.Length; j++)
                                CountScaleCounter(addedItems[j], 1);
                            break;
                        }
                    case ChartCollectionOperation.RemoveItem: {
                            RefinedPoint[] removedItems = pointsUpdateInfo.AffectedPoints;
                            for (int j = 0; j < removedItems.Length; j++)
                                if (!CountScaleCounter(removedItems[j], -1)) {
                                    UpdateScaleCounters(points);
                                    return;
                                }
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Must run after the tallies are current; an explicit user scale is passed through
        /// unchanged.
        /// </summary>
        public void DetectScale() {
            noArgumentScaleType = false;
            Scale userScaleType = UserScaleType;
            if (userScaleType == Scale.Auto) {
                userScaleType = DetectScaleWithCounters(scaleCounters, userScaleType);
                if (userScaleType == Scale.Auto) {
                    userScaleType = Scale.Numerical;
                    noArgumentScaleType = true;
                }
            }
            series.SetArgumentScaleType(userScaleType, AxisGroup);
        }
    }
    #endregion

    /// <summary>
    /// Tallies each point's X argument scale and writes the detected scale to the ArgumentX axis
    /// group, starting from the series' actual user argument scale type.
    /// </summary>
    public class ScaleCountersCalculatorX : ScaleCountersCalculatorBase
    {
        protected override AxisGroup AxisGroup { get { return AxisGroup.ArgumentX; } }
        protected override Scale UserScaleType { get { return Series.ActualUserArgumentScaleType; } }
        protected override bool CountScaleCounter(RefinedPoint point, int value) {
            return CountScaleCounter(point.ArgumentScaleX, value);
        }
        public ScaleCountersCalculatorX(ISeries series) : base(series) {
        }
    }

    /// <summary>
    /// Tallies each point's Y argument scale and writes the detected scale to the ArgumentY axis
    /// group, starting from the series' second user argument scale type.
    /// </summary>
    public class ScaleCountersCalculatorY : ScaleCountersCalculatorBase
    {
        protected override AxisGroup AxisGroup { get { return AxisGroup.ArgumentY;} }
        protected override Scale UserScaleType { get { return Series.UserArgumentScaleType2;} }
        protected override bool CountScaleCounter(RefinedPoint point, int value) {
            return CountScaleCounter(point.ArgumentScaleY, value);
        }
        public ScaleCountersCalculatorY(ISeries series) : base(series) {
        }
    }
}
