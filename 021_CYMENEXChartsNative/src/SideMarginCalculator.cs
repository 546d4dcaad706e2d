/*
 * Computes how much space to leave at each end of an axis, based on the series drawn on it and on
 * the axis range. CalculateSideMarginCore splits the range into intervals when the axis asks for
 * range limits and treats the first interval as the visible range. It then takes the larger of two
 * margins. One comes from the series: half bar width or depth, and bubble size, raised to a floor.
 * The other comes from the range: the base class's axis margin, summed over the intervals. The
 * remaining overrides check that the internal bounds are usable and handle margins too large or
 * too small to change the bounds in double arithmetic.
 */
using CYMENEX.Charts.Native.Ranges;

namespace CYMENEX.Charts.Native
{
    using System;
    using System.Collections.Generic;
    using System.Linq;


    public class SideMarginCalculator : SideMarginCalculatorBase
    {
        readonly bool autoCorrectMin, autoCorrectMax;
        /// <summary>
        /// Only used to build the interval generator when the axis needs range limits.
        /// </summary>
        readonly IAutoScaleBreaksContainer autoScaleBreaksContainer;

        protected override bool AutoCorrectMin { get { return autoCorrectMin; } }
        protected override bool AutoCorrectMax { get { return autoCorrectMax; } }

        public SideMarginCalculator(IAxisData axis, IAutoScaleBreaksContainer autoScaleBreaksContainer, bool autoCorrectMin, bool autoCorrectMax)
            : base(axis)
        {
            this.autoCorrectMin = autoCorrectMin;
            this.autoCorrectMax = autoCorrectMax;
            this.autoScaleBreaksContainer = autoScaleBreaksContainer;
        }

        /// <summary>
        /// Returns half the bar depth for an XYZ bar view on the ArgumentY axis. Otherwise it
        /// returns half the bar width if the view implements IBarSeriesView, and 0 if not. Example:
        /// BarWidth 0.6 gives 0.3. A series with no Series object yields 0.
        /// </summary>
        double GetBarWidthCorrection(IRefinedSeries series)
        {
            var view = series.Series != null ? series.SeriesView : null;
            var barXYZView = view as IXYZBarSeriesView;
            if (barXYZView != null && Axis.AxisGroup == AxisGroup.ArgumentY)
                return barXYZView.BarDepth / 2;
            var barView = view as IBarSeriesView;
            if (barView != null)
                return barView.BarWidth / 2;

            return 0;
        }

        /// <summary>
        /// Takes the largest bar or bubble correction over all series that have points; empty
        /// series and a null collection contribute 0. On value axes bars contribute nothing and
        /// only bubbles count.
        /// </summary>
        double GetSideMargin(IMinMaxValues range, IEnumerable<IRefinedSeries> refinedSeries)
        {
            if (refinedSeries == null)
                return 0;
            double margin = 0d;
            foreach (var serie in refinedSeries)
            {
                if (serie.Points.Count == 0)
                    continue;
                double barWidthCorrection = Axis.IsValueAxis ? 0 : GetBarWidthCorrection(serie);
                double bubbleWidthCorrection = CalcSideMarginForBubble(range, serie);
                margin = Math.Max(margin, Math.Max(bubbleWidthCorrection, barWidthCorrection));
            }
            return margin;
        }

        double GetSideMarginByView(IMinMaxValues viewRange, IEnumerable<IRefinedSeries> refinedSeries)
        {
            double margin = GetSideMargin(viewRange, refinedSeries);
            // Value axes get at least 1% of the visible span: a view delta of 200 gives at least
            // 2.
            if(Axis.IsValueAxis)
                return Math.Max(margin, viewRange.Delta * 0.01);

            // On other axes a zero series margin stays 0, and a nonzero one is raised to 0.5; for
            // example, 0.3 becomes 0.5.
            return margin == 0 ? 0 : Math.Max(margin, 0.5);
        }

        /// <summary>
        /// Ordinal ascending argument scales get no range-based margin here.
        /// </summary>
        double GetSideMarginByRange(IMinMaxValues values)
        {
            if(Axis.IsValueAxis)
                return GetAxisSideMargin(values, 10, true);
            if(ScaleType != ActualScaleTypeCore.OrdinalAscending)
                return GetAxisSideMargin(values, 15, false);
            
            return 0;
        }

        /// <summary>
        /// With intervals, the per-interval margins are added; an empty list therefore yields 0.
        /// </summary>
        double GetSideMarginByRangeList(IMinMaxValues range, IList<IMinMaxValues> rangeLimitsList)
        {
            if (rangeLimitsList == null)
                return GetSideMarginByRange(range);
            double margin = 0d;
            foreach (var item in rangeLimitsList)
                margin += GetSideMarginByRange(item);

            return margin;
        }

        /// <summary>
        /// The first interval stands for the visible range; with no intervals the whole range is
        /// used.
        /// </summary>
        IMinMaxValues GetViewRange(IMinMaxValues range, IList<IMinMaxValues> rangeLimitsList)
        {
            if (rangeLimitsList == null || rangeLimitsList.Count == 0)
                return range;

            return rangeLimitsList[0];
        }
        #region SideMarginCalculatorBase implementation
        /// <summary>
        /// Infinite bounds pass; only NaN in either bound fails.
        /// </summary>
        protected override bool ValidateInternalValues(IMinMaxValues internalValues)
        {
            return !double.IsNaN(internalValues.Min) && !double.IsNaN(internalValues.Max);
        }

        protected override double CalculateSideMarginCore(IMinMaxValues range, IEnumerable<IRefinedSeries> refinedSeries)
        {
            var rangeLimitsList = CalculateIntervals(range);
            var viewRange = GetViewRange(range, rangeLimitsList);

            var marginByView = GetSideMarginByView(viewRange, refinedSeries);
            var marginByRange = GetSideMarginByRangeList(range, rangeLimitsList);
            var sideMargin = Math.Max(marginByView, marginByRange);

            // A numerical argument axis with a non-degenerate range keeps the computed margin.
            // Other argument axes, including a numerical one where Min equals Max, get at least
            // 0.5.
            if (Axis.IsArgumentAxis)
            {
                if (ScaleType == ActualScaleTypeCore.Numerical && range.Min != range.Max)
                    return sideMargin;
                return Math.Max(sideMargin, 0.5);
            }
            // Non-argument axes fall back to 0.5 only when the computed margin is exactly 0.
            return sideMargin == 0 ? 0.5 : sideMargin;
        }

        IList<IMinMaxValues> CalculateIntervals(IMinMaxValues range)
        {
            // Returns null rather than an empty list, so callers use the whole range.
            if (!Axis.ShouldCalculateRangeLimits)
                return null;
            var intervalGenerator = new AxisIntervalsGenerator(Axis, autoScaleBreaksContainer, range);
            return intervalGenerator.GenerateIntervalLimits();
        }

        /// <summary>
        /// For a finite margin, returns a small fraction of Max's magnitude: Max 1e20 gives 1e15.
        /// For an infinite margin, returns the smaller gap between the bounds and the double
        /// limits. Example: Min -10 and Max 10 give roughly 1.8e308.
        /// </summary>
        protected override double CalcOverflowedSideMargin(IMinMaxValues internalValues, double sideMargin)
        {
            if (!double.IsInfinity(sideMargin))
                return Math.Abs(internalValues.Max) * 0.00001;
            var minOverflow = internalValues.Min - double.MinValue;
            var maxOverflow = double.MaxValue - internalValues.Max;
            return Math.Min(minOverflow, maxOverflow);
        }
        /// <summary>
        /// True for an infinite margin, or when adding it leaves Min or Max unchanged through
        /// rounding. Example: 1e20 + 1 equals 1e20. A zero margin also satisfies the equality.
        /// </summary>
        protected override bool IsOverflow(IMinMaxValues internalValues, double sideMargin)
        {
            return
                double.IsInfinity(sideMargin) || internalValues.Min + sideMargin == internalValues.Min
                || internalValues.Max + sideMargin == internalValues.Max
                ;
        }

        #endregion
    }
}
