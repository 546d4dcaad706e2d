/*
 * Builds a searchable list of crosshair keys for a range of series or indicator points.
 * CreateCalculator picks one of four strategies from the snap mode, whether scrolling is enabled
 * and whether the axes have scale breaks; each strategy walks point indices from start to end
 * inclusive and adds key/index pairs to a CrosshairDataList. Keys are either point arguments or
 * crosshair values, and the scale-break variants drop keys that fall inside a visible break.
 * CrosshairDataList is a growable array that callers sort and then binary-search with the same
 * comparer.
 */
namespace CYMENEX.Charts.Native {
    using CYMENEX.Utils;
    using System.Collections.Generic;
    using System.Linq;
    using System;

    public abstract class CrosshairDataCalculator
    {
        protected CrosshairDataCalculator()
        {
        }

        public abstract void ProcessIndicatorPoints(CrosshairDataList crosshairSortedData, IIndicator indicator, int startPointIndex, int endPointIndex);
        public abstract void ProcessPoints(CrosshairDataList crosshairSortedData, IList<RefinedPoint> pointsInfo, int startPointIndex, int endPointIndex);

        /// <summary>
        /// Returns null when either axis has no data. Snapping to argument uses the plain argument
        /// strategy when scrolling is enabled or neither axis has breaks, otherwise the break-aware
        /// one. Snapping to value uses the break-aware strategy only when scrolling is disabled and
        /// the value axis has breaks.
        /// </summary>
        public static CrosshairDataCalculator CreateCalculator(IXYSeriesView seriesView, bool snapToArgument, bool scrollingEnabled)
        {
            CrosshairDataCalculator calculator;
            if ((seriesView.AxisXData == null) || (seriesView.AxisYData == null))
            {
                return null;
            }
            IEnumerable<IScaleBreak> scaleBreaks = seriesView.AxisXData.ScaleBreaks;
            IEnumerable<IScaleBreak> valueScaleBreaks = seriesView.AxisYData.ScaleBreaks;
            if (snapToArgument)
            {
                calculator = (scrollingEnabled || (((scaleBreaks == null) || !scaleBreaks.Any<IScaleBreak>()) && ((valueScaleBreaks == null) || !valueScaleBreaks.Any<IScaleBreak>()))) ? new CrosshairDataCalculatorByArgument() : new CrosshairDataCalculatorByArgumentWithScaleBreaks(seriesView, scaleBreaks, valueScaleBreaks);
            }
            else
            {
                calculator = (!scrollingEnabled && ((valueScaleBreaks != null) && valueScaleBreaks.Any<IScaleBreak>())) ? new CrosshairDataCalculatorByValueWithScaleBreaks(seriesView, valueScaleBreaks) : new CrosshairDataCalculatorByValue(seriesView);
            }
            return calculator;
        }

        /// <summary>
        /// These factories adapt series points and indicators to the same index-based delegates, so
        /// each strategy has one core loop for both sources.
        /// </summary>
        public static Func<int, double> GetSeriesPointArgumentAction(IList<RefinedPoint> points) => 
            ((Func<int, double>) (i => points[i].Argument));

        public static Func<int, IEnumerable<double>> GetSeriesPointValuesAction(IList<RefinedPoint> points, IXYSeriesView seriesView) => 
            ((Func<int, IEnumerable<double>>) (i => seriesView.GetCrosshairValues(points[i])));

        public static Func<int, double> GetIndicatorPointArgumentAction(IIndicator indicator) => 
            ((Func<int, double>) (i => indicator.GetArgumentByIndex(i, double.NaN, double.NaN)));

        public static Func<int, IEnumerable<double>> GetIndicatorPointValuesAction(IIndicator indicator) => 
            ((Func<int, IEnumerable<double>>) (i => indicator.GetValuesByIndex(i, double.NaN, double.NaN).Values));

        /// <summary>
        /// A value is inside a break only when strictly between its edges, in either edge order:
        /// edges 10 and 20 (or 20 and 10) contain 15 but not 10 or 20. Hidden breaks and a null
        /// collection never match.
        /// </summary>
        public static bool IsValueInScaleBreak(IEnumerable<IScaleBreak> scaleBreaks, double value)
        {
            if (scaleBreaks != null)
            {
                foreach (IScaleBreak scaleBreak in scaleBreaks)
                {
                    if ((scaleBreak.Visible && ((((scaleBreak.Edge1.Value < value) && (value < scaleBreak.Edge2.Value)) || ((scaleBreak.Edge2.Value < value) && (value < scaleBreak.Edge1.Value))))))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class CrosshairDataCalculatorByArgument : CrosshairDataCalculator
    {
        /// <summary>
        /// Adds exactly one entry per point keyed by its argument, without looking at the point's
        /// values.
        /// </summary>
        private void ProcessPointsCore(CrosshairDataList crosshairSortedData, Func<int, double> getArgument, int startPointIndex, int endPointIndex)
        {
            // Reserves room ahead of the loop; Add still grows the array whenever it fills.
            crosshairSortedData.Realloc(endPointIndex - startPointIndex);
            for (int i = startPointIndex; i <= endPointIndex; i++)
            {
                crosshairSortedData.Add(getArgument(i), i);
            }
        }

        public override void ProcessPoints(CrosshairDataList crosshairSortedData, IList<RefinedPoint> pointsInfo, int startPointIndex, int endPointIndex)
        {
            this.ProcessPointsCore(crosshairSortedData, GetSeriesPointArgumentAction(pointsInfo), startPointIndex, endPointIndex);
        }

        public override void ProcessIndicatorPoints(CrosshairDataList crosshairSortedData, IIndicator indicator, int startPointIndex, int endPointIndex)
        {
            this.ProcessPointsCore(crosshairSortedData, GetIndicatorPointArgumentAction(indicator), startPointIndex, endPointIndex);
        }
    }

    public class CrosshairDataCalculatorByValue : CrosshairDataCalculator
    {
        private readonly IXYSeriesView seriesView;

        public CrosshairDataCalculatorByValue(IXYSeriesView seriesView)
        {
            this.seriesView = seriesView;
        }

        /// <summary>
        /// Adds one entry per crosshair value, so a point with three values gives three entries
        /// sharing its index; a point whose values are null adds none.
        /// </summary>
        private void ProcessPointsCore(CrosshairDataList crosshairSortedData, Func<int, IEnumerable<double>> getCrosshairValues, int startPointIndex, int endPointIndex)
        {
            for (int i = startPointIndex; i <= endPointIndex; i++)
            {
                IEnumerable<double> values = getCrosshairValues(i);
                if (values != null)
                {
                    foreach (double value in values)
                    {
                        crosshairSortedData.Add(value, i);
                    }
                }
            }
        }

        public override void ProcessIndicatorPoints(CrosshairDataList crosshairSortedData, IIndicator indicator, int startPointIndex, int endPointIndex)
        {
            this.ProcessPointsCore(crosshairSortedData, GetIndicatorPointValuesAction(indicator), startPointIndex, endPointIndex);
        }

        public override void ProcessPoints(CrosshairDataList crosshairSortedData, IList<RefinedPoint> pointsInfo, int startPointIndex, int endPointIndex)
        {
            this.ProcessPointsCore(crosshairSortedData, GetSeriesPointValuesAction(pointsInfo, this.seriesView), startPointIndex, endPointIndex);
        }
    }

    public class CrosshairDataCalculatorByArgumentWithScaleBreaks : CrosshairDataCalculator
    {
        private readonly IXYSeriesView seriesView;
        private readonly IEnumerable<IScaleBreak> argumentScaleBreaks;
        private readonly IEnumerable<IScaleBreak> valueScaleBreaks;

        public CrosshairDataCalculatorByArgumentWithScaleBreaks(IXYSeriesView seriesView, IEnumerable<IScaleBreak> argumentScaleBreaks, IEnumerable<IScaleBreak> valueScaleBreaks)
        {
            this.seriesView = seriesView;
            this.argumentScaleBreaks = argumentScaleBreaks;
            this.valueScaleBreaks = valueScaleBreaks;
        }

        /// <summary>
        /// A point is kept only when its argument lies outside every visible argument break and it
        /// has at least one value; it then adds a single entry keyed by its argument.
        /// </summary>
        private void ProcessPointsCore(CrosshairDataList crosshairSortedData, Func<int, double> getArgument, Func<int, IEnumerable<double>> getValues, int startPointIndex, int endPointIndex)
        {
            for (int i = startPointIndex; i <= endPointIndex; i++)
            {
                double argument = getArgument(i);
                if (!IsValueInScaleBreak(this.argumentScaleBreaks, argument))
                {
                    IEnumerable<double> values = getValues(i);
                    if ((values != null) && values.Any<double>())
                    {
                        crosshairSortedData.Add(argument, i);
                    }
                }
            }
        }

        public override void ProcessIndicatorPoints(CrosshairDataList crosshairSortedData, IIndicator indicator, int startPointIndex, int endPointIndex)
        {
            this.ProcessPointsCore(crosshairSortedData, GetIndicatorPointArgumentAction(indicator), GetIndicatorPointValuesAction(indicator), startPointIndex, endPointIndex);
        }

        public override void ProcessPoints(CrosshairDataList crosshairSortedData, IList<RefinedPoint> pointsInfo, int startPointIndex, int endPointIndex)
        {
            this.ProcessPointsCore(crosshairSortedData, GetSeriesPointArgumentAction(pointsInfo), GetSeriesPointValuesAction(pointsInfo, this.seriesView), startPointIndex, endPointIndex);
        }
    }

    public class CrosshairDataCalculatorByValueWithScaleBreaks : CrosshairDataCalculator
    {
        private readonly IXYSeriesView seriesView;
        private readonly IEnumerable<IScaleBreak> valueScaleBreaks;

        public CrosshairDataCalculatorByValueWithScaleBreaks(IXYSeriesView seriesView, IEnumerable<IScaleBreak> valueScaleBreaks)
        {
            this.seriesView = seriesView;
            this.valueScaleBreaks = valueScaleBreaks;
        }

        /// <summary>
        /// Each value is tested on its own, so a point may add some of its values and drop those
        /// inside a break.
        /// </summary>
        private void ProcessPointsCore(CrosshairDataList crosshairSortedData, Func<int, IEnumerable<double>> getValues, int startPointIndex, int endPointIndex)
        {
            for (int i = startPointIndex; i <= endPointIndex; i++)
            {
                IEnumerable<double> values = getValues(i);
                if (values != null)
                {
                    foreach (double value in values)
                    {
                        if (!IsValueInScaleBreak(this.valueScaleBreaks, value))
                        {
                            crosshairSortedData.Add(value, i);
                        }
                    }
                }
            }
        }

        public override void ProcessIndicatorPoints(CrosshairDataList crosshairSortedData, IIndicator indicator, int startPointIndex, int endPointIndex)
        {
            this.ProcessPointsCore(crosshairSortedData, GetIndicatorPointValuesAction(indicator), startPointIndex, endPointIndex);
        }

        public override void ProcessPoints(CrosshairDataList crosshairSortedData, IList<RefinedPoint> pointsInfo, int startPointIndex, int endPointIndex)
        {
            this.ProcessPointsCore(crosshairSortedData, GetSeriesPointValuesAction(pointsInfo, this.seriesView), startPointIndex, endPointIndex);
        }
    }

    /// <summary>
    /// Items beyond Count stay in the array after Clear and are overwritten by later Add calls, so
    /// Count rather than the array length bounds the valid data.
    /// </summary>
    public class CrosshairDataList
    {
        /// <summary>
        /// DefaultCapacity is the initial size; MaxCapacityStep (1,048,576) caps how far
        /// CalculateCapacity jumps in one growth.
        /// </summary>
        private const int DefaultCapacity = 0x40;
        private const int MaxCapacityStep = 0x100000;
        private CrosshairValueItem[] data = global::EmptyArray<CrosshairValueItem>.Instance;
        private int capacity;
        private int count;

        public CrosshairDataList()
        {
            this.Realloc(DefaultCapacity);
        }

        /// <summary>
        /// Ensures room for one more item, then writes value and index into the next free slot.
        /// </summary>
        public void Add(double value, int index)
        {
            this.Realloc(this.count + 1);
            this.data[this.count].UpdateItem(value, index);
            this.count++;
        }

        /// <summary>
        /// Keeps the allocated array, so refilling after Clear needs no new allocation until the
        /// old capacity is exceeded.
        /// </summary>
        public void Clear()
        {
            this.count = 0;
        }

        /// <summary>
        /// Searches only the first Count items; the list must already be sorted with the same
        /// comparer, as Array.BinarySearch requires.
        /// </summary>
        public int BinarySearch(CrosshairValueItem value, IComparer<CrosshairValueItem> comparer) => 
            Array.BinarySearch<CrosshairValueItem>(this.data, 0, this.count, value, comparer);

        /// <summary>
        /// Normally grows to the next power of two at or above newCount: capacity 64 and newCount
        /// 65 give 128. If that would add more than MaxCapacityStep slots, it instead adds whole
        /// steps to the current capacity: capacity 3,000,000 and newCount 3,000,001 give 4,048,576
        /// rather than 4,194,304.
        /// </summary>
        private int CalculateCapacity(int initialCapacity, int newCount)
        {
            int closestCapacity = Closest(newCount);
            if ((closestCapacity - initialCapacity) > MaxCapacityStep)
            {
                do
                {
                    initialCapacity += MaxCapacityStep;
                }
                while (initialCapacity < newCount);
            }
            else
            {
                initialCapacity = closestCapacity;
            }
            return initialCapacity;
        }

        /// <summary>
        /// Spreads the highest set bit of value - 1 into all lower bits, then adds 1, giving the
        /// smallest power of two not below value: 65 gives 128, 64 stays 64.
        /// </summary>
        private static int Closest(int value)
        {
            value--;
            value |= value >> 1;
            value |= value >> 2;
            value |= value >> 4;
            value |= value >> 8;
            value |= value >> 0x10;
            return (value + 1);
        }

        /// <summary>
        /// Never shrinks; on growth the old contents are copied to the front of the new array.
        /// </summary>
        public void Realloc(int newCount)
        {
            if (newCount > this.capacity)
            {
                this.capacity = this.CalculateCapacity(this.capacity, newCount);
                CrosshairValueItem[] destinationArray = new CrosshairValueItem[this.capacity];
                Array.Copy(this.data, destinationArray, this.data.Length);
                this.data = destinationArray;
            }
        }

        /// <summary>
        /// Sorts only the first Count items in place.
        /// </summary>
        public void Sort(IComparer<CrosshairValueItem> comparer)
        {
            Array.Sort<CrosshairValueItem>(this.data, 0, this.count, comparer);
        }

        /// <summary>
        /// Reads the backing array directly, so the caller must keep index below Count; higher
        /// indices within capacity do not throw.
        /// </summary>
        public CrosshairValueItem this[int index] =>
            this.data[index];

        public int Count =>
            this.count;
    }
}
