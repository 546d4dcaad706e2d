/*
 * Converts between chart axis values and range control values. The data range is the axis whole
 * range with the chart's side margins removed. The range control shows that data range plus its
 * own margins of 1% of the data span. Values inside the data range pass through unchanged, values
 * in the margins are scaled linearly between the two margin widths, and values beyond are clamped.
 * Normal values express a position as a 0 to 1 fraction of the range control range.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public  class RangeControlMapping
    {
        readonly double sideMargin;

        private readonly IMinMaxValues wholeRange;

        private readonly IMinMaxValues dataRange;

        private readonly double rangeControlSideMargin;

        private readonly IMinMaxValues rangeControlRange;

        public static RangeControlMapping Create(IAxisData axisData, bool excludeSideMargins)
        {
            IWholeAxisRangeData iwholeRange = axisData.WholeRange;
            AxisScaleTypeMap axisScaleTypeMap = axisData.AxisScaleTypeMap;

            double wholeMin = axisScaleTypeMap.InternalToRefinedExact(iwholeRange.Min);
            double wholeMax = axisScaleTypeMap.InternalToRefinedExact(iwholeRange.Max);
            // The chart side margin is the refined distance from the whole-range minimum to the
            // minimum axis value; it is zero when margins are not excluded.
            double sideMargins = excludeSideMargins ? axisScaleTypeMap.NativeToRefined(iwholeRange.MinValue) - wholeMin : 0;
            return new RangeControlMapping(new MinMaxValues(wholeMin, wholeMax), sideMargins);
        }

        internal IMinMaxValues RangeControlRange { get { return rangeControlRange; } }

        internal IMinMaxValues DataRange { get { return dataRange; } }

        internal double ChartSideMargin { get { return sideMargin; } }

        protected RangeControlMapping(IMinMaxValues wholeRange, double sideMargin)
        {
            this.wholeRange = wholeRange;
            this.sideMargin = sideMargin;

            dataRange = new MinMaxValues(wholeRange.Min + sideMargin, wholeRange.Max - sideMargin);
            // Example: data range 0..200 gives a margin of 2 and a range control range of -2..202.
            // An empty or inverted data span uses a margin of 0.5.
            rangeControlSideMargin = dataRange.Delta > 0.0 ? dataRange.Delta * 0.01 : 0.5;
            rangeControlRange = new MinMaxValues(dataRange.Min - rangeControlSideMargin, dataRange.Max + rangeControlSideMargin);
        }
        
        public double RangeValueToValue(double rangeValue)
        {
            if (rangeValue < rangeControlRange.Min)
                return wholeRange.Min;
            if (rangeValue < dataRange.Min)
                return dataRange.Min - ((dataRange.Min - rangeValue) / rangeControlSideMargin * sideMargin);
            if (rangeValue >= dataRange.Min && rangeValue <= dataRange.Max)
                return rangeValue;
            if (rangeValue < rangeControlRange.Max)
                return dataRange.Max + ((rangeValue - dataRange.Max) / rangeControlSideMargin * sideMargin);

            return wholeRange.Max;
        }

        /// <summary>
        /// Inverse of RangeValueToValue. When sideMargin is zero the whole and data ranges
        /// coincide, so the branches that divide by it are never reached.
        /// </summary>
        public double ValueToRangeValue(double value)
        {
            if (value < wholeRange.Min)
                return rangeControlRange.Min;
            if (value < dataRange.Min)
                return dataRange.Min - ((dataRange.Min - value) / sideMargin * rangeControlSideMargin);
            if (value >= dataRange.Min && value <= dataRange.Max)
                return value;
            if (value < wholeRange.Max)
                return dataRange.Max + ((value - dataRange.Max) / sideMargin * rangeControlSideMargin);
            return rangeControlRange.Max;
        }

        public double ValueToNormalValue(double value)
        {
            // Example: range control range -2..202 and value 100 give 102 / 204 = 0.5.
            return (ValueToRangeValue(value) - rangeControlRange.Min) / rangeControlRange.Delta;
        }

        public double LimitMinValueByWholeRange(double minValue)
        {
            // Clamps into the whole range; the maximum bound is applied last, so it wins if the
            // range is inverted.
            return Math.Min(Math.Max(wholeRange.Min, minValue), wholeRange.Max);
        }    
        
        public double LimitMaxValueByWholeRange(double maxValue)
        {
            // Clamps into the whole range; the minimum bound is applied last, so it wins if the
            // range is inverted.
            return Math.Max(Math.Min(wholeRange.Max, maxValue), wholeRange.Min);
        }

        public double NormalValueToValue(double normalValue)
        {
            return RangeValueToValue(rangeControlRange.Min + rangeControlRange.Delta * normalValue);
        }


        /// <summary>
        /// Grid values in the side margins are rejected; only the data range, ends included, is
        /// accepted.
        /// </summary>
        public bool IsCorrectGridValue(double value)
        {
            return value >= dataRange.Min && value <= dataRange.Max;
        }
    }
}
