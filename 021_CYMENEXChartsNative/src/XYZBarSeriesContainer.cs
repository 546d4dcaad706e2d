/*
 * Sizes 3D bars from the data: bar width and depth are half the smallest gap between distinct X
 * arguments and between distinct Y arguments. Each axis keeps a sorted set of distinct arguments.
 * Arguments within 1e-6 of each other count as one entry with an occurrence count, and the closest
 * adjacent pair is tracked incrementally. Point inserts and removals update both sets, removing a
 * series clears them, and ApplySeriesViewData reads the gaps.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

class PointArgument {
    readonly double argument;

    public double Argument {
        get { return argument; }
    }

    /// <summary>
    /// Number of points sharing this argument; the entry is deleted when it drops to zero.
    /// </summary>
    public int OccurrenceCount { get; set; }

    public PointArgument(double argument) {
        this.argument = argument;
        OccurrenceCount = 1;
    }
}

class PointArgumentComparer : Comparer<PointArgument> {
    /// <summary>
    /// Tolerance for equality: 1.0000001 and 1.0 differ by 1e-7, so they compare as the same
    /// argument.
    /// </summary>
    const double Eps = 1e-6;

    public override int Compare(PointArgument argument1, PointArgument argument2) {
        if(Math.Abs(argument1.Argument - argument2.Argument) <= Eps)
            return 0;
        return argument1.Argument.CompareTo(argument2.Argument);
    }
}

class ArgumentCollectionContainer {
    readonly SortedCollection<PointArgument> sortedCollection;
    /// <summary>
    /// Smallest gap between adjacent entries, or positive infinity with fewer than two entries; the
    /// two index fields name the pair that gives it.
    /// </summary>
    double minDelta;
    int leftMinDeltaIndex;
    int rightMinDeltaIndex;
    /// <summary>
    /// Set when a removal deletes an endpoint of the minimal pair; the gap is then rescanned on the
    /// next MinDelta read or insert.
    /// </summary>
    bool needRecalculateDelta;

    public double MinDelta {
        get {
            if(needRecalculateDelta)
                RecalculateMinDelta();
            return minDelta;
        }
    }

    public ArgumentCollectionContainer() {
        sortedCollection = new SortedCollection<PointArgument>(new PointArgumentComparer());
        Invalidate();
    }

    void UpdateMinDelta(int leftIndex, int rightIndex) {
        double delta = Math.Abs(sortedCollection[leftIndex].Argument - sortedCollection[rightIndex].Argument);
        if(delta < minDelta) {
            leftMinDeltaIndex = leftIndex;
            rightMinDeltaIndex = rightIndex;
            minDelta = delta;
        }
    }
    /// <summary>
    /// Only the inserted entry's two neighbour gaps can undercut the minimum. Example: with entries
    /// 1 and 4 and minDelta 3, inserting 2 at index 1 checks 1→2 (1) and 2→4 (2), giving minDelta
    /// 1.
    /// </summary>
    void CorrectIfNecessaryMinDelta(int insertedPointIndex) {
        if(needRecalculateDelta)
            RecalculateMinDelta();
        else {
            if(sortedCollection.Count <= 1)
                return;
            if(insertedPointIndex > 0)
                UpdateMinDelta(insertedPointIndex - 1, insertedPointIndex);
            if(insertedPointIndex < sortedCollection.Count - 1)
                UpdateMinDelta(insertedPointIndex, insertedPointIndex + 1);
        }
    }

    /// <summary>
    /// Checking adjacent pairs is enough because the collection is sorted.
    /// </summary>
    void RecalculateMinDelta() {
        minDelta = double.PositiveInfinity;
        for(int i = 0; i < sortedCollection.Count - 1; i++)
            UpdateMinDelta(i, i + 1);
        needRecalculateDelta = false;
    }

    public void Invalidate() {
        // After this, MinDelta reports positive infinity until two distinct arguments are
        // inserted.
        sortedCollection.Clear();
        minDelta = double.PositiveInfinity;
        leftMinDeltaIndex = -1;
        rightMinDeltaIndex = -1;
        needRecalculateDelta = false;
    }

    public void InsertPointToCollection(PointArgument pointArgument) {
        int index = sortedCollection.BinarySearch(pointArgument);
        // A negative result means no entry lies within Eps, and its complement is the insertion
        // position; otherwise only the existing entry's count is raised.
        if(index < 0) {
            index = ~index;
            sortedCollection.Insert(index, pointArgument);
            // Stored indices at or after the insertion point shift right, so they still name the
            // same entries.
            if(index <= leftMinDeltaIndex)
                leftMinDeltaIndex++;
            if(index <= rightMinDeltaIndex)
                rightMinDeltaIndex++;
            CorrectIfNecessaryMinDelta(index);
        }
        else
            sortedCollection[index].OccurrenceCount++;
    }
    public void RemovePointFromCollection(PointArgument pointArgument) {
        int index = sortedCollection.BinarySearch(pointArgument);
        // Arguments that are not found are ignored; an entry is deleted only when its last
        // occurrence goes.
        if(index >= 0 && --sortedCollection[index].OccurrenceCount == 0) {
            sortedCollection.RemoveAt(index);
            // Deleting either endpoint makes the stored minimum stale; deleting an entry before
            // the pair shifts both indices left. Deleting any other entry only widens a gap, so
            // the minimum stands.
            if(index == leftMinDeltaIndex || index == rightMinDeltaIndex)
                needRecalculateDelta = true;
            else if(index < leftMinDeltaIndex) {
                leftMinDeltaIndex--;
                rightMinDeltaIndex--;
            }
        }
    }
}
public class XYZBarSeriesContainer : XYSeriesContainer {
    readonly IXYZBarSeriesView barView;
    readonly ArgumentCollectionContainer sortedArgumentsX;
    readonly ArgumentCollectionContainer sortedArgumentsY;

    public XYZBarSeriesContainer(IXYZBarSeriesView barView, ISeriesView view) : base(view) {
        this.barView = barView;
        sortedArgumentsX = new ArgumentCollectionContainer();
        sortedArgumentsY = new ArgumentCollectionContainer();
    }
    protected override void InsertRefinedPoints(int seriesIndex, RefinedSeries series) {
        ActualSeries = series;
        foreach(RefinedPoint point in series.FinalPoints)
            InsertRefinedPoint(series, point);
    }
    protected override void RemoveRefinedPoints(int seriesIndex, RefinedSeries series, bool removeAll = false) {
        base.RemoveRefinedPoints(seriesIndex, series, removeAll);
        // Both sets are emptied, so the gaps read as infinity until points are inserted again.
        sortedArgumentsX.Invalidate();
        sortedArgumentsY.Invalidate();
    }
    protected override void InsertRefinedPoint(RefinedSeries refinedSeries, RefinedPoint point) {
        base.InsertRefinedPoint(refinedSeries, point);
        // Empty points add no arguments, so they do not affect bar sizes.
        if(point.IsEmpty) return;
        sortedArgumentsX.InsertPointToCollection(new PointArgument(point.Argument));
        sortedArgumentsY.InsertPointToCollection(new PointArgument(point.ArgumentY));
    }
    protected override void RemoveRefinedPoint(RefinedSeries refinedSeries, RefinedPoint point) {
        base.RemoveRefinedPoint(refinedSeries, point);
        if(point.IsEmpty) return;
        sortedArgumentsX.RemovePointFromCollection(new PointArgument(point.Argument));
        sortedArgumentsY.RemovePointFromCollection(new PointArgument(point.ArgumentY));
    }

    internal override void ApplySeriesViewData() {
        base.ApplySeriesViewData();
        // Example: X arguments 0, 2 and 5 give MinDelta 2 and BarWidth 1; fewer than two distinct
        // arguments give positive infinity.
        barView.BarWidth = sortedArgumentsX.MinDelta / 2;
        barView.BarDepth = sortedArgumentsY.MinDelta / 2;
    }
}
