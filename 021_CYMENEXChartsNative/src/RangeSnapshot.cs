/*
 * Captures an axis range's state (raw boundary objects, numeric internal and refined bounds, side
 * margins and their unit) so it can be compared with a later state and written back onto an
 * IAxisRangeData. A RangeSnapshot is built either by reading an IAxisRangeData or from separately
 * computed parts: a NativeRange, an InternalRange and refined bounds. IsSame decides whether two
 * snapshots describe the same range, and ApplyState pushes the stored values back onto a live
 * range. NativeRange keeps boundaries as plain objects, so either one may be null, and
 * InternalRange groups numeric bounds with their side margins.
 */
using System.Runtime.CompilerServices;

namespace CYMENEX.Charts.Native
{
    public class RangeSnapshot
    {
        /// <summary>
        /// Raw boundary objects; Min or Max may be null, which IsSame handles separately.
        /// </summary>
        readonly NativeRange nativeMinMaxValues;
        /// <summary>
        /// Numeric bounds; MinValue and MaxValue expose the raw objects, while Min and Max expose
        /// these numbers.
        /// </summary>
        MinMaxValues internalValues;
        MinMaxValues refinedValues;
        readonly MinMaxValues sideMargins;
        /// <summary>
        /// Actual start and end side margins, kept as Min and Max respectively.
        /// </summary>
        readonly MinMaxValues sideMarginsValue;
        readonly SideMarginSizeUnitNative sideMarginSizeUnit;

        public object MinValue
        {
            get { return nativeMinMaxValues.Min; }
        }

        public object MaxValue
        {
            get { return nativeMinMaxValues.Max; }
        }

        public double Min
        {
            get { return internalValues.Min; }
        }

        public double Max
        {
            get { return internalValues.Max; }
        }

        public MinMaxValues RefinedValues
        {
            get { return refinedValues; }
        }

        public MinMaxValues InternalValues
        {
            get { return internalValues; }
        }

        public MinMaxValues SideMargins
        {
            get { return sideMargins; }
        }

        public MinMaxValues SideMarginsValue
        {
            get { return sideMarginsValue; }
        }

        public RangeSnapshot(IAxisRangeData range)
        {
            // Each value is read from the range once, at construction, so later changes to the
            // range are not reflected here.
            this.nativeMinMaxValues = new NativeRange(range.MinValue, range.MaxValue);
            this.internalValues = new MinMaxValues(range.Min, range.Max);
            this.sideMargins = new MinMaxValues(range.SideMargins.Min, range.SideMargins.Max);
            this.refinedValues = new MinMaxValues(range.RefinedMin, range.RefinedMax);
            this.sideMarginsValue = new MinMaxValues(range.ActualStartSideMargin, range.ActualEndSideMargin);
            this.sideMarginSizeUnit = range.SideMarginSizeUnit;
        }

        public RangeSnapshot(NativeRange range, InternalRange internalRange, IMinMaxValues refinedValues, SideMarginSizeUnitNative sideMarginSizeUnit)
        {
            this.nativeMinMaxValues = range;
            this.internalValues = new MinMaxValues(internalRange.Values.Min, internalRange.Values.Max);
            this.sideMargins = new MinMaxValues(internalRange.SideMargins.Min, internalRange.SideMargins.Max);
            this.refinedValues = new MinMaxValues(refinedValues.Min, refinedValues.Max);
            // Unlike the other parts, which are rebuilt as new MinMaxValues from their Min and
            // Max, the side margin values are stored exactly as InternalRange holds them.
            this.sideMarginsValue = internalRange.SideMarginsValue;
            this.sideMarginSizeUnit = sideMarginSizeUnit;
        }

        public RangeSnapshot(NativeRange range,  MinMaxValues internalValues, MinMaxValues refinedValues, MinMaxValues sideMargins, MinMaxValues sideMarginsValue , SideMarginSizeUnitNative sideMarginSizeUnit)
        {
            this.nativeMinMaxValues = range;
            this.internalValues = internalValues;
            this.refinedValues = refinedValues;
            this.sideMargins = sideMargins;
            this.sideMarginsValue = sideMarginsValue;
            this.sideMarginSizeUnit = sideMarginSizeUnit;
        }


        /// <summary>
        /// Returns false for null. Raw boundaries are compared only when all four are non-null;
        /// otherwise only internalValues are compared with ==. Example: if both snapshots have null
        /// Min and non-null Max, the Max objects are never compared and only the internal values
        /// decide.
        /// </summary>
        public bool IsSame(RangeSnapshot range)
        {
            if (range == null)
                return false;
            // If one snapshot has a null boundary where the other has a value, they differ
            // regardless of the numeric bounds.
            if (nativeMinMaxValues.Min == null ^ range.nativeMinMaxValues.Min == null || nativeMinMaxValues.Max == null ^ range.nativeMinMaxValues.Max == null)
                return false;
            return nativeMinMaxValues.Min != null && range.nativeMinMaxValues.Min != null && nativeMinMaxValues.Max != null &&
                range.nativeMinMaxValues.Max != null ?
                range.nativeMinMaxValues.Min.Equals(nativeMinMaxValues.Min) && range.nativeMinMaxValues.Max.Equals(nativeMinMaxValues.Max) && range.internalValues == internalValues :
                range.internalValues == internalValues;
        }

        /// <summary>
        /// Writes the stored state onto range; refinedValues is never updated from the range.
        /// </summary>
        public void ApplyState(IAxisRangeData range)
        {
            range.SideMargins = sideMargins;
            range.ActualStartSideMargin = sideMarginsValue.Min;
            range.ActualEndSideMargin = sideMarginsValue.Max;
            // Side margins are set before this call and refined bounds after it, so the refined
            // values left on the range are the snapshot's own, even if UpdateRange changes them.
            range.UpdateRange(nativeMinMaxValues.Min, nativeMinMaxValues.Max, internalValues.Min, internalValues.Max);
            range.RefinedMax = refinedValues.Max;
            range.RefinedMin = refinedValues.Min;
            range.SideMarginSizeUnit = sideMarginSizeUnit;
        }
    }


    /// <summary>
    /// Immutable pair of boundary objects; a default instance has both boundaries null.
    /// </summary>
    public struct NativeRange
    {
        readonly private object min, max;
        public object Min { get { return min; } }
        public object Max { get { return max; } }

        public NativeRange(object min, object max)
        {

            this.min = min;
            this.max = max;
        }
    }

    /// <summary>
    /// Numeric bounds bundled with the side margins and the side margin values for the same range.
    /// </summary>
    public class InternalRange
    {
        readonly MinMaxValues values;
        readonly MinMaxValues sideMargins;
        readonly MinMaxValues sideMarginsValue;

        public double Delta
        {
            get { return values.Delta; }
        }

        public MinMaxValues SideMarginsValue
        {
            get { return sideMarginsValue; }
        }

        public MinMaxValues Values
        {
            get { return values; }
        }

        public MinMaxValues SideMargins
        {
            get { return sideMargins; }
        }

        /// <summary>
        /// Uses the same value for both sideMargins and sideMarginsValue.
        /// </summary>
        public InternalRange(MinMaxValues values, MinMaxValues sideMarginsValue)
            : this(values, sideMarginsValue, sideMarginsValue)
        {

        }

        public InternalRange(MinMaxValues values, MinMaxValues sideMargins, MinMaxValues sideMarginsValue)
        {
            this.values = values;
            this.sideMargins = sideMargins;
            this.sideMarginsValue = sideMarginsValue;
        }
    }
}
