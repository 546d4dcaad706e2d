/*
 * Treats waterfall values as absolute running totals. Each point's drawn segment is its value
 * minus the total carried from the previous interaction, and the carried value is that previous
 * point's own value.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class WaterfallAbsolutePointInteraction : WaterfallPointInteraction {
        public WaterfallAbsolutePointInteraction(List<RefinedSeries> series, int seriesIndex, RefinedPoint point) : base(series, seriesIndex, point) {
        }
        protected override double GetPointValue(int pointIndex) {
            RefinedPoint point = this[pointIndex];
            if(point == null) return 0;
            double value = base.GetPointValue(pointIndex);
            // Subtotals keep the base value unchanged; other points have the carried value
            // removed, so a value of 50 after a carried 30 gives a segment of 20.
            if(PrevInteractionValues != null && !IsSubtotal)
                value -= PrevInteractionValues[pointIndex];
            return value;
        }
        protected override double CalcPrevInteractionValue(WaterfallPointInteraction prevInteraction, int index) {
            RefinedPoint point = prevInteraction.Points[index];
            // When the previous interaction has no point at this index, its own carried value
            // passes through. Without a carried array it falls back to GetSeriesPointValueSafe on
            // the null point.
            return point != null ? GetSeriesPointValueSafe(point) : 
                prevInteraction != null && prevInteraction.PrevInteractionValues != null ? 
                    prevInteraction.PrevInteractionValues[index] : 
                    GetSeriesPointValueSafe(point);
        }
        public override double GetRelativeValue(int pointIndex) {
            // Relative value is the change from the carried total; the absolute value is the raw
            // point value.
            return GetSeriesPointValueSafe(Points[pointIndex]) - (PrevInteractionValues != null ? PrevInteractionValues[pointIndex] : 0);
        }
        public override double GetAbsoluteValue(int pointIndex) {
            return GetSeriesPointValueSafe(Points[pointIndex]);
        }
    }
}
