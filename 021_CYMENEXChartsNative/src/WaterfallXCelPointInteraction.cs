/*
 * Relative waterfall variant whose subtotals always count toward values and which chains totals
 * differently after a subtotal.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class WaterfallXCelPointInteraction : WaterfallRelativePointInteraction {
        public override bool ShouldConsiderValue { get { return true; } }

        public WaterfallXCelPointInteraction(List<RefinedSeries> series, int seriesIndex, RefinedPoint point) : base(series, seriesIndex, point) {
        }
        public override void UpdatePrevValues(WaterfallPointInteraction prevInteraction) {
            // Subtotal interactions keep no carried values.
            if(IsSubtotal)
                return;
            // After a subtotal, only its absolute first value is carried, as a one-element array.
            // Otherwise values are carried only when the previous first point is not NaN.
            if(prevInteraction.IsSubtotal)
                PrevInteractionValues = new double[] { prevInteraction.GetAbsoluteValue(0) };
            else if(!double.IsNaN(GetSeriesPointValue(prevInteraction[0])))
                UpdatePrevValuesCore(prevInteraction);
            Invalidate();
        }
    }
}
