/*
 * Keeps an ordered list of intervals, each holding an argument, a data-source index and an
 * optional resampled index range, so that resampling code can turn a visible argument range into a
 * window of row indexes. Intervals come from Populate or Add. Invalidate shifts or drops their
 * resampled ranges when source rows are inserted, removed or reset. GetNearest finds the interval
 * nearest an argument with a binary search whose comparer remembers the closest element it visits.
 * It reuses that remembered interval as a quick check for the next lookup. The visible-index
 * methods use First and Last, so intervals must be added before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CYMENEX.Charts.Native;

public class IntervalManager {
    /// <summary>
    /// Also the divisor for the padding in CalculateVisibleIndexesWithOffset. Example: 10000 rows
    /// give 5, and anything under 4000 rows gives the minimum of 1.
    /// </summary>
    public const int DefaultCapacity = 2000;
    readonly List<IntervalData> intervals = [];
    public IntervalManagerArgumentComparer ArgumentComparer { get; set; }
    public IntervalManagerIndexComparer IndexComparer { get; set; }
    public IList<IntervalData> Intervals => intervals;
    public IMinMaxValues WholeRange { get; set; }
    public IntervalManager() {
        ArgumentComparer = new IntervalManagerArgumentComparer();
        IndexComparer = new IntervalManagerIndexComparer();
    }
    /// <summary>
    /// Applies InvalidateInterval to every interval in the half-open range from startIndex up to
    /// endIndex.
    /// </summary>
    void InvalidateIntervals(int startIndex, int endIndex, int count, bool shouldReset) {
        for(var i = startIndex; i < endIndex; i++)
            InvalidateInterval(intervals[i], count, shouldReset);
    }
    /// <summary>
    /// A reset drops the resampled range, and otherwise the range is shifted by count. The end
    /// index always shifts by count, so reset callers pass 0. Example: removing 3 rows gives count
    /// -3, which turns an interval ending at 50 with range 40..50 into 47 and 37..47.
    /// </summary>
    void InvalidateInterval(IntervalData interval, int count, bool shouldReset) {
        ResamplerData resamplerData = interval.ResamplerData;
        if(resamplerData != null) {
            if(shouldReset)
                interval.ResamplerData = null;
            else {
                resamplerData.StartIndex += count;
                resamplerData.EndIndex += count;
            }
        }
        interval.EndIntervalDataIndex += count;
    }
    /// <summary>
    /// Bounds each limit against the first or last interval argument and finds the nearest
    /// interval. The start is the smaller of that interval's end index and its resampled start.
    /// Both ends are widened by one row and clamped to 0..rowCount. An empty list throws in
    /// First().
    /// </summary>
    void CalculateVisibleIndexes(int rowCount, double minValue, double maxValue, out int startVisibleIndex, out int endVisibleIndex) {
        IntervalData minIndex = GetNearest(ResamplingSeriesBindingProcedure.Compare(minValue, intervals.First().Argument, false));
        startVisibleIndex = Math.Min(minIndex.EndIntervalDataIndex, minIndex.ResamplerData?.StartIndex ?? minIndex.EndIntervalDataIndex);
        endVisibleIndex = GetNearest(ResamplingSeriesBindingProcedure.Compare(maxValue, intervals.Last().Argument, true)).EndIntervalDataIndex;
        startVisibleIndex = Math.Max(startVisibleIndex - 1, 0);
        endVisibleIndex = Math.Min(endVisibleIndex + 1, rowCount);
    }
    /// <summary>
    /// Returns the length EndIndex minus StartIndex of the 21st interval that has resampled data.
    /// It returns 1 when fewer than 21 intervals have such data.
    /// </summary>
    public int GuessStepByIntervalData() {
        IntervalData resampledData = Intervals
            .Where(i => i.ResamplerData != null)
            .Skip(20)
            .FirstOrDefault();
        return resampledData == null ? 1 : resampledData.ResamplerData.EndIndex - resampledData.ResamplerData.StartIndex;
    }
    /// <summary>
    /// A ViewportChanged update changes nothing and returns false. A Reset, or an index beyond
    /// every interval, drops all resampled data. An insert or remove shifts every interval from the
    /// affected one onward by plus or minus Count. The affected interval's range is then dropped
    /// and the walk skips past it.
    /// </summary>
    public bool Invalidate(DataSourceUpdateInfoBase<IBindingProvider> update) {
        var result = false;
        var index = update.Index;
        while(index < update.Index + update.Count) {
            if(update.Type == ChartDataSourceUpdateType.ViewportChanged)
                break;
            result = true;
            IntervalData startInterval = GetIntervalByDatasourceIndex(index);
            if(ChartDataSourceUpdateType.Reset == update.Type || startInterval == null) {
                InvalidateIntervals(0, intervals.Count, 0, true);
                break;
            }
            var startIntervalIndex = startInterval.IntervalManagerIndex; 
            if(update.Type == ChartDataSourceUpdateType.Remove ||
                update.Type == ChartDataSourceUpdateType.Insert)
                InvalidateIntervals(startIntervalIndex, intervals.Count, update.Count * (update.Type == ChartDataSourceUpdateType.Remove ? -1 : 1), false);
            // The skip length is read here, before the next line nulls ResamplerData.
            if(startInterval.ResamplerData != null)
                index += startInterval.ResamplerData.EndIndex - startInterval.ResamplerData.StartIndex;
            InvalidateInterval(intervals[startIntervalIndex], 0, true);
            index++;
        }
        // Intervals whose end index went negative after a removal are trimmed from the front only,
        // and the scan stops at the first one that is not negative.
        var remain = intervals.Count;
        var changed = false;
        for(var i = 0; i < remain; i++) {
            if(intervals[i].EndIntervalDataIndex < 0) {
                intervals.RemoveAt(i);
                i--;
                remain--;
                changed = true;
            }
            else
                break;
        }
            
        // Renumbering keeps IntervalManagerIndex equal to the list position, which GetNearest and
        // Invalidate use as a direct index.
        if(changed) {
            for(var i = 0; i < remain; i++)
                intervals[i].IntervalManagerIndex = i;
        }
        return result;
    }
    /// <summary>
    /// Replaces all intervals with the resampler's offsets and takes its whole range.
    /// </summary>
    public void Populate(ResamplerData data) {
        intervals.Clear();
        intervals.AddRange(data.Offsets);
        WholeRange = data.WholeRange;
    }
    /// <summary>
    /// The new interval's IntervalManagerIndex is its list position. Binary search in GetNearest
    /// relies on intervals being added in ascending argument order.
    /// </summary>
    public void Add(int startDatasourceIndex, double startIntervalArgument, ResamplerData point) {
        intervals.Add(new IntervalData(startDatasourceIndex, startIntervalArgument, point, intervals.Count));
    }
    /// <summary>
    /// Pads the visible range by the offset on each side and returns the offset. Example: 10000
    /// rows and a range of 100..200 search 95..205.
    /// </summary>
    public int CalculateVisibleIndexesWithOffset(ResamplerData resampledData, int rowCount, out int startVisibleIndex, out int endVisibleIndex) {
        var offset = Math.Max(1, rowCount / DefaultCapacity);
        CalculateVisibleIndexes(rowCount, resampledData.VisibleRange.Min - offset, resampledData.VisibleRange.Max + offset, out startVisibleIndex, out endVisibleIndex);
        return offset;
    }
    /// <summary>
    /// Counts the rows in the unpadded window, including the one-row widening done by
    /// CalculateVisibleIndexes.
    /// </summary>
    public int CalculatePointCount(ResamplerData resampledData, int rowCount) {
        CalculateVisibleIndexes(rowCount, resampledData.VisibleRange.Min, resampledData.VisibleRange.Max, out var startVisibleIndex, out var endVisibleIndex);
        var pointCount = endVisibleIndex - startVisibleIndex;
        return pointCount;
    }
    /// <summary>
    /// Linear scan that returns the first interval whose end index is at least index, or null when
    /// index lies past every interval.
    /// </summary>
    public IntervalData GetIntervalByDatasourceIndex(int index) {
        for(var i = 0; i < intervals.Count; i++)
            if(intervals[i].EndIntervalDataIndex >= index)
                return intervals[i];
        return null;
    }
    /// <summary>
    /// Arguments are cast to double, so both the stored arguments and value must be boxed doubles.
    /// The fast path applies when value lies between the last result and its successor: with 10 and
    /// 20, a value of 10 returns the interval at 10, while 12 or 18 returns the one at 20.
    /// Otherwise a binary search runs, and its return index is ignored in favour of the comparer's
    /// Result.
    /// </summary>
    public IntervalData GetNearest(IComparable value) {
        if(intervals.Count <= 0)
            return null;
        var tmp = new IntervalData(-1, value, null, 0);
        if(ArgumentComparer.Result != null && ArgumentComparer.Result.IntervalManagerIndex < intervals.Count - 1) {
            var index = ArgumentComparer.Result.IntervalManagerIndex;
            IntervalData first = intervals[index];
            IntervalData second = intervals[index + 1];
            var compare1 = ArgumentComparer.Compare(first, tmp);
            var compare2 = ArgumentComparer.Compare(second, tmp);
            if(compare2 != compare1) {
                ArgumentComparer.Result = intervals[index];
                return (Math.Abs((double)first.Argument - (double)value) < Math.Abs((double)second.Argument - (double)value)) ? (((double)first.Argument < (double)value) ? second : first) : second;
            }
        }
            
        ArgumentComparer.Result = null;
        intervals.BinarySearch(tmp, ArgumentComparer);
        return ArgumentComparer.Result;
    }
    #region Nested types
    /// <summary>
    /// Every comparison has a side effect: Result becomes x when x is closer to y's argument than
    /// the current Result, and ties keep the earlier one. List.BinarySearch passes the list element
    /// as x and the probe as y. A null argument returns -1 and leaves Result unchanged.
    /// </summary>
    public class IntervalManagerArgumentComparer : IComparer<IntervalData> {
        public IntervalData Result { get; set; }
        public int Compare(IntervalData x, IntervalData y) {
            if(x != null && y != null) {
                Result ??= x;
                if(Math.Abs((double)Result.Argument - (double)y.Argument) > Math.Abs((double)x.Argument - (double)y.Argument))
                    Result = x;
                return x.Argument.CompareTo(y.Argument);
            }
            return -1;
        }
    }
    /// <summary>
    /// Result is set only on equal end indexes and is never reset here.
    /// </summary>
    public class IntervalManagerIndexComparer : IComparer<IntervalData> {
        public IntervalData Result { get; set; }
        public int Compare(IntervalData x, IntervalData y) {
            if(x != null && y != null) {
                if(x.EndIntervalDataIndex == y.EndIntervalDataIndex)
                    Result = x;
                return x.EndIntervalDataIndex.CompareTo(y.EndIntervalDataIndex);
            }
            return -1;
        }
    }
    #endregion
}
