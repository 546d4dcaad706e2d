/*
 * Base for waterfall interactions that stack on top of the totals carried from the preceding
 * interaction. UpdatePrevValues fills PrevInteractionValues through the subclass's
 * CalcPrevInteractionValue, and their sum becomes the anchor where this interaction's bars start.
 * Subtotal interactions skip per-point stacking and report the anchor plus their first point's
 * value. Until UpdatePrevValues has run, the anchor is 0.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public abstract class WaterfallPointInteraction : StackedPointInteraction {
        public bool IsSubtotal { get; }
        public double[] PrevInteractionValues { get; set; }
        public virtual bool ShouldConsiderValue { get { return !IsSubtotal; } }
        public bool HasOnlyEmptyPoints { get; private set; } = true;
        /// <summary>
        /// Sums all carried values, so carried values of 10 and 5 give an anchor of 15; it is 0
        /// when nothing is carried.
        /// </summary>
        double AnchorValue {
            get {
                double result = 0;
                if(PrevInteractionValues != null) {
                    for(int i = 0; i < PrevInteractionValues.Length; i++)
                        result += PrevInteractionValues[i];
                }
                return result;
            }
        }
        public WaterfallPointInteraction(List<RefinedSeries> series, int seriesIndex, RefinedPoint point) : base(series, seriesIndex, point) {
            // The cast requires the defining point to implement IWaterfallPoint.
            IsSubtotal = ((IWaterfallPoint)point).IsSubTotal;
        }
        int FindFirstExistPontIndex() {
            for(int i = 0; i < Count; i++)
                if(this[i] != null)
                    return i;
            return -1;
        }
        /// <summary>
        /// A subtotal bar starts from 0 so it spans the whole accumulated height.
        /// </summary>
        protected override double GetAnchorValue() {
            if(IsSubtotal)
                return 0;
            else
                return AnchorValue;
        }
        protected override double GetPointValue(int pointIndex) {
            // For a subtotal, every index gets the same value: the anchor plus the first point.
            if(IsSubtotal)
                return AnchorValue + GetSeriesPointValueSafe(this[0]);
            else
                return base.GetPointValue(pointIndex);
        }
        protected override void InsertInPointsCollection(int index, RefinedPoint point) {
            base.InsertInPointsCollection(index, point);
            if(point != null)
                HasOnlyEmptyPoints &= !point.HasValues;
        }
        protected void UpdatePrevValuesCore(WaterfallPointInteraction prevInteraction) {
            int count = prevInteraction.Count;
            // The carried array is sized from the previous interaction's point count and is
            // replaced on each update.
            PrevInteractionValues = new double[count];
            for(int i = 0; i < count; i++)
                PrevInteractionValues[i] = CalcPrevInteractionValue(prevInteraction, i);
        }
        protected abstract double CalcPrevInteractionValue(WaterfallPointInteraction prevInteraction, int index);
        public double GetTotalValue() {
            if(IsSubtotal)
                return AnchorValue + GetSeriesPointValueSafe(this[0]);
            double anchor = AnchorValue;
            // For example, an anchor of 15 with point values 4 and -2 gives a total of 17.
            for(int i = 0; i < Count; i++) anchor += GetPointValue(i);
            return anchor;
        }
        public abstract double GetRelativeValue(int pointIndex);
        public virtual void UpdatePrevValues(WaterfallPointInteraction prevInteraction) {
            // A previous subtotal whose first value is zero does not replace the carried values,
            // so the older ones are kept; Invalidate is called in either case.
            if(!prevInteraction.IsSubtotal || GetSeriesPointValueSafe(prevInteraction[0]) != 0)
                UpdatePrevValuesCore(prevInteraction);
            Invalidate();
        }
        public abstract double GetAbsoluteValue(int pointIndex);
        public double GetPointAnchorValue(int pointIndex) {
            // Only the first non-null point gets the anchor. Other indexes, and every index when
            // all slots are null, get NaN.
            if(pointIndex == FindFirstExistPontIndex())
                return AnchorValue;
            return double.NaN;
        }
    }
}
