/*
 * Treats waterfall values as changes, adding each point's value on top of the running total
 * carried from earlier interactions.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class WaterfallRelativePointInteraction : WaterfallPointInteraction {
        public WaterfallRelativePointInteraction(List<RefinedSeries> series, int seriesIndex, RefinedPoint point) : base(series, seriesIndex, point) {
        }
        protected override double CalcPrevInteractionValue(WaterfallPointInteraction prevInteraction, int index) {
            // Carries the running total forward as the previous value plus what the previous
            // interaction carried, so 5 plus 20 gives 25.
            return GetSeriesPointValueSafe(prevInteraction[index]) + (prevInteraction.PrevInteractionValues != null ?
                    prevInteraction.PrevInteractionValues[index] : 0);
        }
        public override double GetRelativeValue(int pointIndex) {
            return GetSeriesPointValueSafe(this[pointIndex]);
        }
        public override double GetAbsoluteValue(int pointIndex) {
            // A subtotal reads its first point for every index but still adds the carried value at
            // the requested index.
            RefinedPoint point = this[IsSubtotal ? 0 : pointIndex];
            double absolute = GetSeriesPointValueSafe(point);
            if(PrevInteractionValues != null)
                absolute += PrevInteractionValues[pointIndex];
            return absolute;
        }
    }
}
