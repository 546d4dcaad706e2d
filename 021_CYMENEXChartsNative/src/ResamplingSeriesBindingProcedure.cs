/*
 * Reduces a large data source to a bounded number of chart points by splitting rows into buckets
 * and emitting aggregated values per bucket instead of every row. CreateBindingPoints first
 * decides whether resampling is worth it and otherwise defers to the base procedure. If it
 * resamples, UpdateIntervalManager either reuses the cached chunk layout held in resamplerData or
 * rescans all rows to build chunks of pre-aggregated entries. The main loop then walks the visible
 * rows, and TryGetMinMaxInfo lets it merge cached chunk entries and jump ahead. The finally block
 * stores the intervals back into resamplerData, and ProcessUpdates invalidates them when the
 * source changes.
 */
#nullable enable
using CYMENEX.Data.Browsing;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace CYMENEX.Charts.Native;

public class ResamplingSeriesBindingProcedure : SimpleSeriesBindingProcedure {
    /// <summary>
    /// Exclusive end of the row range being bound; DataReadStarted reports it together with
    /// startVisibleIndex to the base reader.
    /// </summary>
    private int endVisibleIndex;
    /// <summary>
    /// Cache kept between calls and exposed through ResamplerData; the constructor keeps the passed
    /// data only when its Offsets is set, and CreateBindingPoints may rebuild it in its finally
    /// block.
    /// </summary>
    private ResamplerData? resamplerData;
    private int startVisibleIndex;
    /// <summary>
    /// previousPoint and previousPos remember the chunk and row last reached by TryGetMinMaxInfo,
    /// so a later call on the same chunk resumes near that row instead of rescanning from the chunk
    /// start.
    /// </summary>
    private ResamplerData? previousPoint = null;
    private int previousPos = 0;
    public Int32? MaximumAllowedPointCount { get; set; }
    /// <summary>
    /// The smaller of MaximumAllowedPointCount (10000 when null) and ViewportWidth; for example, no
    /// limit set with a viewport of 800 caps output at 800 points.
    /// </summary>
    public Int32 MaxOutputPointsCount {
        get {
            return Math.Min(MaximumAllowedPointCount.GetValueOrDefault(10000), ViewportWidth);
        }
    }
    public Func<IComparable, Double> NativeToRefinedCallback { get; set; }
    public Func<Double, IComparable> RefinedToNativeCallback { get; set; }
    public Int32 ViewportWidth { get; set; }
    /// <summary>
    /// ViewportWidth starts at Int32.MaxValue, which EnsureViewport treats as unset, so until a
    /// viewport arrives the cap falls back to MaximumAllowedPointCount.
    /// </summary>
    public ResamplingSeriesBindingProcedure(SeriesDataAdapterSnapshot sanpshot, ResamplerData? data, Func<System.IComparable, Double> argumentRefineCallback, Func<Double, IComparable> refinedToNativeCallback) : base(sanpshot) {
        if(data != null && data.Offsets != null)
            this.resamplerData = data;
        this.ViewportWidth = Int32.MaxValue;
        NativeToRefinedCallback = argumentRefineCallback;
        RefinedToNativeCallback = refinedToNativeCallback;
    }

    /// <summary>
    /// Rebuilds a manager from the cached chunks and applies every update; the |= keeps evaluating
    /// all updates even after one has requested a full rescan. Clearing WholeRange makes
    /// UpdateIntervalManager rescan on the next bind instead of returning the cache.
    /// </summary>
    private IntervalManager InvalidateIntervalManager(ResamplerData resampledPointData, IEnumerable<DataSourceUpdateInfoBase<IBindingProvider>> updates) {
        IntervalManager intervalManager = new IntervalManager();
        intervalManager.Populate(resampledPointData);
        bool needRecalculateWholeRange = false;
        foreach(DataSourceUpdateInfoBase<IBindingProvider>? updateInfo in updates)
            needRecalculateWholeRange |= intervalManager.Invalidate(updateInfo);
        if(needRecalculateWholeRange)
            intervalManager.WholeRange = null;
        return intervalManager;

    }
    /// <summary>
    /// True for the first and last index of the half-open range [start, end), so edge rows always
    /// close a bucket or emit a point.
    /// </summary>
    private static Boolean IsEdgePos(Int32 startVisibleIndex, Int32 endVisibleIndex, Int32 pos) {
        return pos == startVisibleIndex || pos == endVisibleIndex - 1;
    }
    /// <summary>
    /// Copies into currentValues the cached entry at or after pos and returns in newPos the row it
    /// stands for. Density is rows per stored entry; for StartIndex 100, EndIndex 200 and 4 entries
    /// it is 25, so entries stand for rows 100, 125, 150 and 175. For pos 130 the loop copies
    /// entries 0, 1 and 2, stops at row 150 and returns true with newPos 150. If the last entry is
    /// passed without exceeding pos, newPos becomes EndIndex. Returns false, with currentValues
    /// untouched, for a null chunk, no entries, or fewer rows than entries.
    /// </summary>
    private Boolean TryGetMinMaxInfo(ResamplerData? rdata, Int32 pos, ref IComparable[] currentValues, out Int32 newPos) {
        newPos = pos;
        if(rdata == null)
            return false;

        if(rdata.ResampledIntervalValues == null || rdata.ResampledIntervalValues.Count <= 0)
            return false;
        Int32 valueDensity = (rdata.EndIndex - rdata.StartIndex) / rdata.ResampledIntervalValues.Count;
        if(valueDensity <= 0)
            return false;
        // Resumes from previousPos - 1 only when the same chunk is asked again for a row not
        // behind it; index is derived from begin so the entry and row stay in step.
        Int32 begin = rdata == previousPoint && previousPos - 1 <= pos ? Math.Max(rdata.StartIndex, previousPos - 1) : rdata.StartIndex;
        Int32 index = (begin - rdata.StartIndex) / valueDensity;
        for(Int32 i = begin; i < rdata.EndIndex; i += valueDensity) {
            if(!(rdata.ResampledIntervalValues.Count > index))
                break;
            Array.Copy(rdata.ResampledIntervalValues[index],currentValues, currentValues.Length);
            newPos = i;
            if(i > pos)
                break;
            index++;
            if(rdata.ResampledIntervalValues.Count <= index) {
                newPos = rdata.EndIndex;
                break;
            }
        }
        // Recorded even when no entry was copied, so the next call on this chunk starts from here.
        previousPos = newPos;
        previousPoint = rdata;
        return true;
    }
    /// <summary>
    /// Returns the cached layout when its dimension matches and WholeRange is known. Otherwise it
    /// scans every row, folding values into currentValue and pushing an entry every 25 rows or
    /// every step rows. Every step rows, and at the last row, it closes a chunk from lastIndex to
    /// i. For 1,000,000 rows, step is 500, so each chunk holds 20 entries of 25 rows. Returns null,
    /// with the browser position restored, when arguments decrease too often.
    /// </summary>
    private IntervalManager? UpdateIntervalManager(ResamplerData? resampledPointData, DataBrowser listBrowser, Int32 resamplingValuesCount) {
        IntervalManager intervalManager = new IntervalManager();
        Boolean needCheckStander = false;
        IntervalData? intervalStander = null;
        if(resampledPointData != null && resampledPointData.ValuesDimension == resamplingValuesCount) {
            intervalManager.Populate(resampledPointData);
            if(intervalManager.WholeRange != null)
                return intervalManager;
            needCheckStander = true;
        }
        Double nativeMin = Double.PositiveInfinity, nativeMax = Double.NegativeInfinity;
        List<IComparable[]> values = new List<IComparable[]>();
        Int32 lastIndex = 0;
        startVisibleIndex = 0;
        Int32 listBrwsrCnt = listBrowser.Count;
        Double lastNativeArgument = Double.MinValue;
        Int32 step = Math.Max(1, listBrowser.Count / 2000);
        // When the cache matched but lost WholeRange, the step follows the existing intervals, and
        // chunks try to refill existing intervals whose ResamplerData is empty.
        if(needCheckStander)
            step = Math.Max(step, intervalManager.GuessStepByIntervalData());
        Int32 oldPos = listBrowser.Position;
        RowDataReader dataReader = CreateDataReader();
        if(dataReader != null && dataReader.CreateBrowsers(BindingEnvironment)) {
            Int32 fakePointAmount = 0;
            // Tolerated number of out-of-order arguments, 1% of rows; for 5000 rows, the 51st
            // decrease aborts resampling.
            Int32 timeOut = (listBrwsrCnt - startVisibleIndex) / 100;
            IComparable[] currentValue = new IComparable[resamplingValuesCount];
            for(Int32 i = startVisibleIndex; i < listBrwsrCnt; i++) {
                listBrowser.Position = i;
                if(!BindingHelperCore.IsFit(this.DataAdapter, listBrowser.Current))
                    continue;
                if(!dataReader.Read())
                    continue;
                Double nativeArgument = NativeToRefinedCallback(((IComparableDataMemberContainer)dataReader.DataMemberContainers[0]).ComparableValue);
                if(nativeArgument < lastNativeArgument) {
                    fakePointAmount++;
                    if(timeOut < fakePointAmount) {
                        listBrowser.Position = oldPos;
                        return null;
                    }
                }
                lastNativeArgument = nativeArgument;
                IComparable[] dataSourceValues = GetValues(dataReader);
                UpdateValues(ref currentValue, dataSourceValues);
                nativeMin = Math.Min(nativeMin, lastNativeArgument);
                nativeMax = Math.Max(nativeMax, lastNativeArgument);
                // The finished array is stored and a fresh one started, so stored entries never
                // share an array with the running aggregate; i > 0 skips row 0, where both modulo
                // tests pass.
                if(((i % 25 == 0) || (i % step == 0)) && i > 0) {
                    values.Add(currentValue);
                    currentValue = new IComparable[resamplingValuesCount];
                }
                // Looks for an empty interval to refill. If the nearest interval still holds data
                // covering row i, that chunk is kept and the scan jumps past its EndIndex.
                // Otherwise the search walks forward through at most eleven intervals.
                if(needCheckStander && intervalStander == null) {
                    IntervalData? nearestData = intervalManager.GetNearest(lastNativeArgument);
                    if(nearestData != null && nearestData.ResamplerData == null) {
                        intervalStander = nearestData;
                    } else {
                        Boolean invalidate = false;
                        Int32 tryCount = 10;
                        do {
                            if(nearestData != null && nearestData.ResamplerData == null)
                                intervalStander = nearestData;
                            else {
                                if(nearestData.ResamplerData.EndIndex > i && !(nearestData.ResamplerData.StartIndex > i))
                                    invalidate = true;
                                else
                                    nearestData = intervalManager.Intervals[Math.Min(intervalManager.Intervals.Count - 1, nearestData.IntervalManagerIndex + 1)];
                            }
                        } while(!invalidate && tryCount-- > 0 && intervalStander == null);
                        // Entries gathered so far are dropped and the next chunk starts after the
                        // reused one, so its rows are not aggregated twice.
                        if(invalidate) {
                            i = Math.Max(i, nearestData.ResamplerData.EndIndex);
                            values = new List<IComparable[]>();
                            lastIndex = i;
                            intervalStander = null;
                            continue;
                        }
                    }
                }
                if(((i % step == 0) || IsEdgePos(startVisibleIndex, listBrwsrCnt, i)) && i > 0) {
                    ResamplerData newResampledPointData = new ResamplerData {
                        EndIndex = i,
                        StartIndex = lastIndex,
                        ResampledIntervalValues = values,
                    };
                    // With a stander, the existing interval slot receives the new chunk; otherwise
                    // a new interval keyed by row i and the last argument is added.
                    if(intervalStander == null)
                        intervalManager.Add(i, lastNativeArgument, newResampledPointData);
                    else {
                        intervalManager.Intervals[intervalStander.IntervalManagerIndex] = intervalStander;
                        intervalStander.ResamplerData = newResampledPointData;
                    }
                    values = new List<IComparable[]>();
                    lastIndex = i;
                    intervalStander = null;
                }
            }
        }
        listBrowser.Position = oldPos;
        // The whole range is the min and max of the refined arguments actually scanned; it stays
        // at infinities if no row fit.
        intervalManager.WholeRange = new MinMaxValues { Min = nativeMin, Max = nativeMax };
        return intervalManager;
    }

    /// <summary>
    /// Copies the intervals and whole range into the existing cache; only ProcessUpdates calls it,
    /// and only after checking that resamplerData is non-null.
    /// </summary>
    private void UpdateResampledDataFromIntervalManager(IntervalManager? intervalManager) {
        this.resamplerData!.Offsets = intervalManager!.Intervals;
        this.resamplerData.WholeRange = intervalManager.WholeRange;

    }
    /// <summary>
    /// Ignores the requested range and limits base reading to the visible indexes computed in
    /// CreateBindingPoints.
    /// </summary>
    protected override RangeIndexes DataReadStarted(RangeIndexes range, Int32 itemsCount) {
        return new RangeIndexes(this.startVisibleIndex, this.endVisibleIndex);
    }

    /// <summary>
    /// Returns the smaller value when getMin is set, otherwise the larger, treating null as absent
    /// and returning a on ties; Compare(3, 5, true) gives 3 and Compare(null, 5, false) gives 5.
    /// </summary>
    public static IComparable? Compare(IComparable? a, IComparable? b, Boolean getMin) {
        if(a == null)
            return b;
        if(b == null)
            return a;
        int multiplyer = getMin ? 1 : -1;
        if(a.CompareTo(b) * multiplyer > 0)
            return b;
        return a;
    }
    /// <summary>
    /// Falls back to the base procedure when every row fits, when the interval scan aborts, or when
    /// the recomputed step is 15 or less. Otherwise it binds one aggregated point per step rows of
    /// the visible range.
    /// </summary>
    public override List<IDataPoint> CreateBindingPoints() {
        CYMENEX.Data.Browsing.DataBrowser listBrowser = BindingHelperCore.CreateListBrowser(this.BindingEnvironment, this.DataMember);

        if(listBrowser == null)
            return Points;

        startVisibleIndex = 0;
        endVisibleIndex = listBrowser.Count;
        // For example, 50,000 rows with a cap of 800 give a step of 62.
        Int32 currentStep = Math.Max(1, (endVisibleIndex - startVisibleIndex) / Math.Max(1, MaxOutputPointsCount));
        IntervalManager? intervalManager = null;
        Int32 resamplingValuesCount = GetResamplingValuesCount();
        try {
            if(currentStep == 1)
                return base.CreateBindingPoints();
            intervalManager = this.UpdateIntervalManager(resamplerData, listBrowser, resamplingValuesCount);
            if(intervalManager == null)
                return base.CreateBindingPoints();
            Int32 jNumber = 1;
            // The cache can narrow binding to its visible range only when it has a visible range,
            // a positive viewport and at least one interval; otherwise the cache is discarded here
            // and rebuilt in the finally block.
            if(this.resamplerData != null && this.resamplerData.VisibleRange != null && this.resamplerData.ViewportWidth > 0 && intervalManager.Intervals.Count > 0) {
                jNumber = intervalManager.CalculateVisibleIndexesWithOffset(this.resamplerData, listBrowser.Count, out startVisibleIndex, out endVisibleIndex);
                this.ViewportWidth = resamplerData.ViewportWidth;
            } else
                this.resamplerData = null;
            currentStep = Math.Max(1, this.resamplerData != null ? intervalManager.CalculatePointCount(this.resamplerData, listBrowser.Count) : endVisibleIndex - startVisibleIndex) / Math.Max(1, MaxOutputPointsCount);
            if(currentStep <= 15)
                return base.CreateBindingPoints();
            // The step is rounded down to a multiple of jNumber: a step of 62 with jNumber 5
            // becomes 60.
            if(currentStep > jNumber)
                currentStep = Math.Max(jNumber, currentStep - (currentStep % jNumber));
            // Aligning the start down to a multiple of the step keeps bucket borders on the same
            // rows across binds; start 1234 with step 60 becomes 1200.
            startVisibleIndex = Math.Max(0, startVisibleIndex - (startVisibleIndex % currentStep));
            Int32 lastBoundPoint = 0;
            Int32 position = listBrowser.Position;

            RowDataReader dataReader = CreateDataReader();

            if(dataReader == null || !dataReader.CreateBrowsers(BindingEnvironment))
                return null!;
            Boolean isSimpleValuesCacheFit = false;
            IComparable[] values = new IComparable[resamplingValuesCount];
            IComparable[] originalValues = new IComparable[resamplingValuesCount];
            for(Int32 i = startVisibleIndex; i < endVisibleIndex; i++) {
                listBrowser.Position = i;
                Object current = listBrowser.Current;
                if(!BindingHelperCore.IsFit(this.DataAdapter, current))
                    continue;
                if(!dataReader.Read())
                    continue;

                // Cached aggregates for the chunk nearest this argument are merged and the loop
                // jumps to newPos. A jump of at least one step past the last point forces a point
                // to be emitted.
                if(currentStep > 1) {
                    IComparable sourceArgumentValue = (IComparable)NativeToRefinedCallback(((IComparableDataMemberContainer)dataReader.DataMemberContainers[0]).ComparableValue);
                    IntervalData nearestData = intervalManager.GetNearest(sourceArgumentValue);
                    if(TryGetMinMaxInfo(nearestData.ResamplerData, i, ref originalValues, out Int32 newPos)) {
                        UpdateValuesFromCache(ref values, originalValues);
                        isSimpleValuesCacheFit = newPos - lastBoundPoint >= currentStep;
                        i = Math.Max(i, newPos);
                    }
                    if(isSimpleValuesCacheFit && currentStep > jNumber) {
                        // Moves back to the aligned bucket row and rereads it, so the emitted
                        // argument belongs to the bucket start rather than to the row jumped to.
                        listBrowser.Position = i - i % currentStep;
                        current = listBrowser.Current;
                        dataReader.Read();
                    }
                }
                // Rows feed the aggregate on bucket borders, at edges, after a cache jump, or on
                // every row when the step is below 25; the single | evaluates both sides.
                if(((i % currentStep == 0) || IsEdgePos(startVisibleIndex, endVisibleIndex, i)) | isSimpleValuesCacheFit || (currentStep < 25)) {
                    IComparable argument = ((IComparableDataMemberContainer)dataReader.DataMemberContainers[0]).ComparableValue;
                    IComparable[] dataSourceValues = GetValues(dataReader);
                    UpdateValues(ref values, dataSourceValues);
                    // After a point is emitted, the aggregate restarts with a new array, because
                    // the emitted point may still refer to the old one.
                    if(((i % currentStep == 0) || IsEdgePos(startVisibleIndex, endVisibleIndex, i)) | isSimpleValuesCacheFit) {
                        isSimpleValuesCacheFit = false;
                        lastBoundPoint = i;
                        AddPoints(argument, values);
                        values = new IComparable[resamplingValuesCount];
                    }

                }
            }
            listBrowser.Position = position;
        } finally {
            // Runs also on the early returns to the base procedure, so a cache is rebuilt whenever
            // resampling was tried and the existing one is missing, of another dimension, or has
            // lost its whole range. Its viewport width is carried over.
            if(currentStep > 1 || this.resamplerData != null) {
                if((this.resamplerData == null || this.resamplerData.ValuesDimension != resamplingValuesCount || this.resamplerData.WholeRange == null) && intervalManager != null) {
                    this.resamplerData = new ResamplerData {
                        Offsets = intervalManager.Intervals,
                        WholeRange = intervalManager.WholeRange,
                        ValuesDimension = resamplingValuesCount,
                        ViewportWidth = this.resamplerData?.ViewportWidth ?? 0,
                    };
                }
            }
        }
        return Points;
    }
    /// <summary>
    /// Returns false without doing anything when no cache exists; otherwise invalidates the chunks
    /// touched by the updates and returns true.
    /// </summary>
    public Boolean ProcessUpdates(IEnumerable<DataSourceUpdateInfoBase<IBindingProvider>> updates) {
        if(this.resamplerData != null) {
            IntervalManager? intervalManager = InvalidateIntervalManager(this.resamplerData, updates);
            UpdateResampledDataFromIntervalManager(intervalManager);
            return true;
        }
        return false;
    }
    public ResamplerData? ResamplerData {
        get {
            return this.resamplerData;
        }
    }
    /// <summary>
    /// Container 0 holds the argument, so the values are containers 1 and onward, shifted down by
    /// one.
    /// </summary>
    private IComparable[] GetValues(RowDataReader reader) {
        Int32 dimenstion = reader.DataMemberContainers.Count;
        IComparable[] values = new IComparable[dimenstion - 1];
        for(Int32 dim = 1; dim < dimenstion; dim++)
            values[dim - 1] = ((IComparableDataMemberContainer)reader.DataMemberContainers[dim]).ComparableValue;
        return values;
    }
    /// <summary>
    /// Single-value series use 3 slots, range series 4, and other series their own point dimension.
    /// </summary>
    private Int32 GetResamplingValuesCount() {
        Int32 dimension = this.DataAdapter.SeriesView.PointDimension;
        if(dimension == 1)
            return 3;
        if(this.DataAdapter.SeriesView is IRangeSeriesView) {
            return 4;
        }
        return dimension;
    }
    /// <summary>
    /// Range series keep the min and max of the first value in slots 0 and 1 and of the second
    /// value in slots 2 and 3. Financial series keep the min of value 0, the max of value 1, the
    /// first value 2 and the latest value 3. Other series keep the first value, its min and its
    /// max.
    /// </summary>
    private void UpdateValues(ref IComparable[] prevValues, IComparable[] dataSourceValues) {
        if(this.DataAdapter.SeriesView is IRangeSeriesView) {
            prevValues[0] = Compare(prevValues[0], dataSourceValues[0], true);
            prevValues[1] = Compare(prevValues[1], dataSourceValues[0], false);
            prevValues[2] = Compare(prevValues[2], dataSourceValues[1], true);
            prevValues[3] = Compare(prevValues[3], dataSourceValues[1], false);
        } else if(this.DataAdapter.SeriesView is IFinancialSeriesView) {
            prevValues[0] = Compare(prevValues[0], dataSourceValues[0], true);
            prevValues[1] = Compare(prevValues[1], dataSourceValues[1], false);
            if(prevValues[2] == null)
                prevValues[2] = dataSourceValues[2];
            prevValues[3] = dataSourceValues[3];
        } else {

            if(prevValues[0] == null)
                prevValues[0] = dataSourceValues[0];
            prevValues[1] = Compare(prevValues[1], dataSourceValues[0], true);
            prevValues[2] = Compare(prevValues[2], dataSourceValues[0], false);
        }
    }

    /// <summary>
    /// Cache entries are already aggregated per slot, so each slot merges with its own slot; for
    /// single-value series, slot 0 takes the cached first value.
    /// </summary>
    private void UpdateValuesFromCache(ref IComparable[] prevValues, IComparable[] cacheValues) {
        if(this.DataAdapter.SeriesView is IRangeSeriesView) {
            prevValues[0] = Compare(prevValues[0], cacheValues[0], true);
            prevValues[1] = Compare(prevValues[1], cacheValues[1], false);
            prevValues[2] = Compare(prevValues[2], cacheValues[2], true);
            prevValues[3] = Compare(prevValues[3], cacheValues[3], false);
        } else if(this.DataAdapter.SeriesView is IFinancialSeriesView) {
            prevValues[0] = Compare(prevValues[0], cacheValues[0], true);
            prevValues[1] = Compare(prevValues[1], cacheValues[1], false);
            if(prevValues[2] == null)
                prevValues[2] = cacheValues[2];
            prevValues[3] = cacheValues[3];
        } else {
            prevValues[0] = cacheValues[0];
            prevValues[1] = Compare(prevValues[1], cacheValues[1], true);
            prevValues[2] = Compare(prevValues[2], cacheValues[2], false);
        }
    }

    /// <summary>
    /// Range series emit one point whose pair is chosen by comparing slots 0 and 2. Single-value
    /// series emit up to three points at one argument, skipping a slot equal by != reference to an
    /// earlier one. Other series emit all slots as one point.
    /// </summary>
    private void AddPoints(IComparable argument, IComparable[] values) {
        if(this.DataAdapter.SeriesView is IRangeSeriesView) {
            if(values[0].CompareTo(values[2]) > 0) Points.Add(((ISeriesPointFactory)DataAdapter.Series).CreateSeriesPoint(DataAdapter.Series, argument, new object[] { values[1], values[2] }, null, null));
            else Points.Add(((ISeriesPointFactory)DataAdapter.Series).CreateSeriesPoint(DataAdapter.Series, argument, new object[] { values[0], values[3] }, null, null));
        } else if(values.Length == 3) {
            Points.Add(((ISeriesPointFactory)DataAdapter.Series).CreateSeriesPoint(DataAdapter.Series, argument, new object[] { values[0] }, null, null));
            if(values[0] != values[1])
                Points.Add(((ISeriesPointFactory)DataAdapter.Series).CreateSeriesPoint(DataAdapter.Series, argument, new object[] { values[1] }, null, null));
            if(values[0] != values[2] && values[1] != values[2])
                Points.Add(((ISeriesPointFactory)DataAdapter.Series).CreateSeriesPoint(DataAdapter.Series, argument, new object[] { values[2] }, null, null));
        } else {
            Points.Add(((ISeriesPointFactory)DataAdapter.Series).CreateSeriesPoint(DataAdapter.Series, argument, values, null, null));
        }
    }


    /// <summary>
    /// Only the first positive viewport is taken; later calls leave ViewportWidth unchanged.
    /// </summary>
    public void EnsureViewport(Int32 viewport) {
        if(this.ViewportWidth == Int32.MaxValue && viewport > 0)
            this.ViewportWidth = viewport;
    }

}
