/*
 * Keeps lookup lists for a chart series so the crosshair can find which point to snap to for a
 * cursor argument and value. There is one list for the series points and one per crosshair
 * indicator. Each list is sorted by a snap key, the argument or the value. UpdatePoints takes a
 * snapshot of series.Points and rebuilds every list. InsertPoints only extends a list while that
 * snapshot is still the series' current list and new points arrive in argument order. A lookup
 * binary-searches a list and, among entries with equal keys, picks the one nearest the cursor on
 * the other coordinate. It then filters by the axis visual ranges and by screen distance to the
 * cursor. Small value types below pair an axis with a value or projection.
 */
using CYMENEX.Charts.Native.Indicators;

namespace CYMENEX.Charts.Native
{
    public class CrosshairSeriesData
    {
        /// <summary>
        /// Fraction of the pane's mapping bounds used as the default snap distance: width for a
        /// horizontal crosshair, height otherwise. The result is capped by crosshairPixelsRange.
        /// For example, a 500-wide pane gives 80, which is cut to 20, while a 100-wide pane gives
        /// 16.
        /// </summary>
        const double crosshairRange = 0.16;
        const int crosshairPixelsRange = 20;

        /// <summary>
        /// The same comparer sorts the lists and drives BinarySearch, so a search is only
        /// meaningful on a list ordered by it.
        /// </summary>
        static readonly CrosshairSortedPointsInfoComparer crosshairComparer = new();

        readonly IXYDiagram diagram;
        readonly IRefinedSeries series;

        /// <summary>
        /// Entries for the series points. The key is the argument when snapping to the nearest
        /// argument and the value otherwise. Each entry's PointIndex refers back into pointsInfo.
        /// </summary>
        readonly CrosshairDataList crosshairSeriesPointsSortedData;
        /// <summary>
        /// One list per non-straight-line crosshair indicator, created lazily by
        /// ProcessIndicatorPoints. The lists come from ObjectsFactory, and UpdatePoints hands them
        /// back through Free.
        /// </summary>
        readonly Dictionary<IIndicator, CrosshairDataList> crosshairIndicatorPointsSortedData;

        IXYSeriesView? seriesView;
        /// <summary>
        /// Snapshot of series.Points taken by UpdatePoints. InsertPoints compares it by reference
        /// with the current list before appending.
        /// </summary>
        IList<RefinedPoint>? pointsInfo;

        /// <summary>
        /// Count of points already fed into the series list; InsertPoints processes indices from
        /// here up to the end.
        /// </summary>
        int prevPointsCount;

        bool ShowCrosshair => diagram != null && diagram.CrosshairOptions != null;
        bool ShowSeriesCrosshair => seriesView != null && seriesView.CrosshairEnabled;
        bool SnapToArgument => diagram.CrosshairOptions.SnapMode == CrosshairSnapModeCore.NearestArgument;
        /// <summary>
        /// True when the cursor X coordinate is compared. Not rotated with NearestArgument gives
        /// false ^ true = true, and not rotated with NearestValue gives false; rotation flips both.
        /// </summary>
        bool IsHorizontalCrosshair => (diagram.Rotated ^ !(diagram.CrosshairOptions.SnapMode == CrosshairSnapModeCore.NearestValue));

        public Dictionary<IIndicator, CrosshairDataList> CrosshairIndicatorPointsSortedData => crosshairIndicatorPointsSortedData;
        public CrosshairDataList CrosshairSortedData => crosshairSeriesPointsSortedData;

        public CrosshairSeriesData(IXYDiagram diagram, IRefinedSeries series)
        {
            this.diagram = diagram;
            this.series = series;
            seriesView = series.SeriesView as IXYSeriesView;
            crosshairSeriesPointsSortedData = ObjectsFactory.Default.CreateCrosshairDataList();
            crosshairIndicatorPointsSortedData = new Dictionary<IIndicator, CrosshairDataList>();
        }

        /// <summary>
        /// Several entries can share the found key, such as points with one argument. Because the
        /// list is sorted, they sit next to each other, so the method scans right and then left
        /// while the key stays equal. It keeps the entry whose other coordinate is closest to
        /// cursorPoint. On a tie the first entry examined wins, starting with the searched index.
        /// </summary>
        int CheckPointsWithSameValue(CrosshairDataList crosshairSortedData, int crosshairValueItemIndex, double cursorPoint, Func<int, IEnumerable<double>> getValues, Func<int, double> getArgument, out double nearestValue)
        {
            int nearestIndex = crosshairValueItemIndex;
            double minDistance = GetMinDistance(crosshairSortedData, cursorPoint, crosshairValueItemIndex, getValues, getArgument, out nearestValue);
            double value = crosshairSortedData[crosshairValueItemIndex].Value;
            for (int i = crosshairValueItemIndex + 1; i < crosshairSortedData.Count; i++)
            {
                if (crosshairSortedData[i].Value != value)
                {
                    break;
                }
                double pointValue;
                double distance = GetMinDistance(crosshairSortedData, cursorPoint, i, getValues, getArgument, out pointValue);
                if (distance < minDistance)
                {
                    nearestIndex = i;
                    nearestValue = pointValue;
                    minDistance = distance;
                }
            }
            for (int i = crosshairValueItemIndex - 1; i >= 0; i--)
            {
                if (crosshairSortedData[i].Value != value)
                {
                    break;
                }
                double pointValue;
                double distance = GetMinDistance(crosshairSortedData, cursorPoint, i, getValues, getArgument, out pointValue);
                if (distance < minDistance)
                {
                    nearestIndex = i;
                    nearestValue = pointValue;
                    minDistance = distance;
                }
            }
            return nearestIndex;
        }
        /// <summary>
        /// When snapping by argument the entries are keyed by argument, so candidates are told
        /// apart by value; otherwise they are told apart by argument.
        /// </summary>
        double GetMinDistance(CrosshairDataList crosshairSortedData, double cursorPoint, int crosshairValueItemIndex, Func<int, IEnumerable<double>> getValues, Func<int, double> getArgument, out double value)
        {
            return SnapToArgument ?
                GetMinValueDistance(crosshairSortedData, cursorPoint, crosshairValueItemIndex, getValues, out value) :
                GetMinArgumentDistance(crosshairSortedData, cursorPoint, crosshairValueItemIndex, getArgument, out value);
        }
        /// <summary>
        /// Picks the point value nearest the cursor value, since a point can carry several values.
        /// For example, values {10, 20} with a cursor at 17 give distances 7 and 3, returning 3
        /// with pointValue 20. With no values, or no series view, the result is NaN.
        /// </summary>
        double GetMinValueDistance(CrosshairDataList crosshairSortedData, double value, int crosshairValueItemIndex, Func<int, IEnumerable<double>> getValues, out double pointValue)
        {
            pointValue = double.NaN;
            int pointIndex = crosshairSortedData[crosshairValueItemIndex].PointIndex;
            double minDistance = double.NaN;
            if (seriesView == null)
                return double.NaN;
            foreach (double currentPointValue in getValues(pointIndex))
            {
                if (double.IsNaN(minDistance))
                {
                    pointValue = currentPointValue;
                    minDistance = Math.Abs(pointValue - value);
                }
                else
                {
                    double distance = Math.Abs(currentPointValue - value);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        pointValue = currentPointValue;
                    }
                }
            }
            return minDistance;
        }
        /// <summary>
        /// A point has a single argument, so the distance is simply its absolute difference from
        /// the cursor argument.
        /// </summary>
        double GetMinArgumentDistance(CrosshairDataList crosshairSortedData, double argument, int crosshairValueItemIndex, Func<int, double> getArgument, out double pointArgument)
        {
            int pointIndex = crosshairSortedData[crosshairValueItemIndex].PointIndex;
            pointArgument = getArgument(pointIndex);
            return Math.Abs(pointArgument - argument);
        }
        /// <summary>
        /// pointIndex is a position in the sorted list, not in pointsInfo. A first entry, or one
        /// after an empty point, is Left; a last entry, or one before an empty point, is Right. A
        /// single-entry list is Left because that test runs first.
        /// </summary>
        PointPositionInSeries CalculatePointPositionInSeries(int pointIndex)
        {
            if (pointIndex == 0 || (pointIndex - 1 >= 0 && pointsInfo![crosshairSeriesPointsSortedData[pointIndex - 1].PointIndex].IsEmpty))
                return PointPositionInSeries.Left;
            if (pointIndex == crosshairSeriesPointsSortedData.Count - 1 || 
                (pointIndex + 1 < crosshairSeriesPointsSortedData.Count && pointsInfo![crosshairSeriesPointsSortedData[pointIndex + 1].PointIndex].IsEmpty))
                return PointPositionInSeries.Right;
            return PointPositionInSeries.Center;
        }
        /// <summary>
        /// Converts each refined argument to the internal scale before comparing it with
        /// maxArgument. An argument equal to maxArgument passes, and an empty sequence returns
        /// true.
        /// </summary>
        bool IsPointsArgumentGreater(IEnumerable<RefinedPoint> points, double maxArgument)
        {
            foreach(var point in points)
            {
                double value = seriesView!.AxisXData.AxisScaleTypeMap.RefinedToInternal(point.Argument);
                if (value < maxArgument)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// With force false, only indicators that have no list yet get one built. With force true,
        /// existing lists are extended from their current Count.
        /// </summary>
        void ProcessIndicatorPoints(CrosshairDataCalculator calculator, bool force)
        {
            foreach (IIndicator IIndicator in seriesView!.CrosshairIndicators)
            {
                // Straight-line indicators have no per-point data;
                // GetCrosshairStraightLineIndicatorPoint computes them on demand.
                if (IIndicator.IsStraightLine)
                    continue;

                // An indicator yields values only from StartIndex on, so with fewer points there
                // is nothing to add yet.
                if (pointsInfo!.Count < IIndicator.StartIndex)
                    continue;

                // The indicator object is locked while its values are read into the list.
                lock (IIndicator)
                {
                    if (!crosshairIndicatorPointsSortedData.TryGetValue(IIndicator, out CrosshairDataList? indicatorSortedData))
                    {
                        indicatorSortedData = ObjectsFactory.Default.CreateCrosshairDataList();
                        crosshairIndicatorPointsSortedData[IIndicator] = indicatorSortedData;
                        // The last index is pointsInfo.Count - StartIndex - 1; for example, 50
                        // points with StartIndex 13 process indices up to 36.
                        calculator.ProcessIndicatorPoints(indicatorSortedData, IIndicator, indicatorSortedData.Count, pointsInfo.Count - IIndicator.StartIndex - 1);
                    }
                    else if (force)
                        calculator.ProcessIndicatorPoints(indicatorSortedData, IIndicator, indicatorSortedData.Count, pointsInfo.Count - IIndicator.StartIndex - 1);
                }
            }
        }
        /// <summary>
        /// Returns candidate list positions, nearest first, or null when the cursor is NaN or the
        /// list is empty. An exact match gives that one index. A cursor before the first key gives
        /// index 0, and one past the last key gives the last index.
        /// </summary>
        int[]? GetCrosshairPointIndices(CrosshairDataList? crosshairSortedData, double argument, double value)
        {
            if (double.IsNaN(argument) || double.IsNaN(value) || crosshairSortedData == null || crosshairSortedData.Count == 0)
                return null;
            double snapValue = SnapToArgument ? argument : value;
            CrosshairValueItem crosshairValueItem = new(snapValue, 0);
            int index = crosshairSortedData.BinarySearch(crosshairValueItem, crosshairComparer);
            if (index < 0)
            {
                // The complement of a negative BinarySearch result is the insertion point, that
                // is, the first entry whose key is larger.
                index = ~index;
                if (index != 0)
                {
                    if (index == crosshairSortedData.Count)
                        return new int[] { crosshairSortedData.Count - 1 };
                    // For a step series that snaps to the actual step, only one side of the gap is
                    // offered. InvertedStep takes the entry to the right; otherwise the entry to
                    // the left is taken.
                    if (seriesView is IStepSeriesView stepSeriesView && stepSeriesView.SnapCrosshairToActualStep)
                        return new int[] { stepSeriesView.InvertedStep ? index : index - 1 };
                    double rightDistance = crosshairSortedData[index].Value - snapValue;
                    double leftDistance = snapValue - crosshairSortedData[index - 1].Value;
                    // For keys 10 and 20 with a snap value of 14, the insertion point is 1, the
                    // left distance is 4 and the right distance is 6, so the result is {0, 1}. On
                    // a tie the right entry comes first.
                    return leftDistance < rightDistance ? new int[] { index - 1, index } : new int[] { index, index - 1 };
                }
            }
            return new int[] { index };
        }
        /// <summary>
        /// Refines the searched entry among equal keys and resolves pointsInfo through its
        /// PointIndex. It returns the point only if its argument span and value are visible.
        /// </summary>
        RefinedPoint GetCrosshairPoint(int valueItemIndex, double argument, double value, out double pointArgument, out double pointValue, out int pointIndex)
        {
            Func<int, IEnumerable<double>> getValues = CrosshairDataCalculator.GetSeriesPointValuesAction(pointsInfo!, seriesView!);
            Func<int, double> getArgument = CrosshairDataCalculator.GetSeriesPointArgumentAction(pointsInfo!);
            if (SnapToArgument)
            {
                valueItemIndex = CheckPointsWithSameValue(crosshairSeriesPointsSortedData, valueItemIndex, value, getValues, getArgument, out pointValue);
                pointArgument = crosshairSeriesPointsSortedData[valueItemIndex].Value;
            }
            else
            {
                valueItemIndex = CheckPointsWithSameValue(crosshairSeriesPointsSortedData, valueItemIndex, argument, getValues, getArgument, out pointArgument);
                pointValue = crosshairSeriesPointsSortedData[valueItemIndex].Value;
            }
            pointIndex = crosshairSeriesPointsSortedData[valueItemIndex].PointIndex;
            RefinedPoint refinedPoint = pointsInfo![pointIndex];
            ISideBySidePoint sideBySidePoint = refinedPoint;
            // For side-by-side bars the span widens by offset and half the bar width. For example,
            // argument 5 with offset -0.2 and bar width 0.4 covers [4.6, 5.0]. A NaN offset or a
            // NaN or zero width counts as 0.
            double offset = double.IsNaN(sideBySidePoint.Offset) ? 0 : sideBySidePoint.Offset;
            double halfWidth = (double.IsNaN(sideBySidePoint.BarWidth) || sideBySidePoint.BarWidth == 0) ? 0 : (sideBySidePoint.BarWidth / 2);
            double pointMinArgument = pointArgument + offset - halfWidth;
            double pointMaxArgument = pointArgument + offset + halfWidth;
            if (IsPointInVisualRange(pointMinArgument, pointMaxArgument, pointValue, seriesView!.AxisYData))
                return refinedPoint;
            return null;
        }
        /// <summary>
        /// Same refinement as the series lookup but uses the indicator's own value and argument
        /// delegates and checks a zero-width span. The result holds the indicator's values by
        /// level, or null when off-screen.
        /// </summary>
        Dictionary<IndicatorValueLevelCore, double>? GetIndicatorInfo(CrosshairDataList indicatorSortedData, IIndicator IIndicator, int valueItemIndex, double argument, double value, out double pointArgument, out double pointValue)
        {
            Func<int, IEnumerable<double>> getValues = CrosshairDataCalculator.GetIndicatorPointValuesAction(IIndicator);
            Func<int, double> getArgument = CrosshairDataCalculator.GetIndicatorPointArgumentAction(IIndicator);
            if (SnapToArgument)
            {
                valueItemIndex = CheckPointsWithSameValue(indicatorSortedData, valueItemIndex, value, getValues, getArgument, out pointValue);
                pointArgument = indicatorSortedData[valueItemIndex].Value;
            }
            else
            {
                valueItemIndex = CheckPointsWithSameValue(indicatorSortedData, valueItemIndex, argument, getValues, getArgument, out pointArgument);
                pointValue = indicatorSortedData[valueItemIndex].Value;
            }
            if (IsPointInVisualRange(pointArgument, pointArgument, pointValue, IIndicator.AxisYData))
                return IIndicator.GetValuesByIndex(indicatorSortedData[valueItemIndex].PointIndex, pointArgument, pointValue);
            return null;
        }
        /// <summary>
        /// On X the span only has to overlap the visual range. On Y the value must lie inside the
        /// axis range, inclusive. The Y check is skipped only when out-of-range points are shown
        /// and one common label is used for all series.
        /// </summary>
        bool IsPointInVisualRange(double minPointArgument, double maxPointArgument, double pointValue, IAxisData axisYData)
        {
            IAxisRangeData xRange = seriesView!.AxisXData.VisualRange;
            if (maxPointArgument < xRange.Min || minPointArgument > xRange.Max)
                return false;
            if (!diagram.CrosshairOptions.ShowOutOfRangePoints || diagram.CrosshairOptions.LabelMode != CrosshairLabelModeCore.ShowCommonForAllSeries)
            {
                IAxisRangeData yRange = axisYData.VisualRange;
                if (pointValue < yRange.Min || pointValue > yRange.Max)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// The point computes its own screen band around its anchor from defaultRange and the snap
        /// mode. The cursor must fall inside that band, inclusive, on X for a horizontal crosshair
        /// and on Y otherwise.
        /// </summary>
        bool IsPointInCrosshairRange(CrosshairSeriesPointBase? point, CrosshairPaneInfo crosshairPaneInfo)
        {
            if (point == null)
                return false;
            GRealRect2D mappingBounds = crosshairPaneInfo.MappingBounds;
            double defaultRange = crosshairRange * (IsHorizontalCrosshair ? mappingBounds.Width : mappingBounds.Height);
            defaultRange = Math.Min(defaultRange, crosshairPixelsRange);
            // An anchor outside the pane is rejected unless out-of-range points are shown with a
            // common label for all series.
            if (!mappingBounds.Contains(point.AnchorPoint))
                if (!diagram.CrosshairOptions.ShowOutOfRangePoints || diagram.CrosshairOptions.LabelMode != CrosshairLabelModeCore.ShowCommonForAllSeries)
                    return false;
            MinMaxValues minMaxValues = point.CalculateMinMaxRange(defaultRange, IsHorizontalCrosshair, diagram, crosshairPaneInfo, diagram.CrosshairOptions.SnapMode);
            GRealPoint2D cursorlocation = crosshairPaneInfo.CursorLocation;
            if (IsHorizontalCrosshair)
                return cursorlocation.X >= minMaxValues.Min && cursorlocation.X <= minMaxValues.Max;
            return cursorlocation.Y >= minMaxValues.Min && cursorlocation.Y <= minMaxValues.Max;
        }

        /// <summary>
        /// Fast path for points appended to the series. It returns false without changing any list
        /// when the lists are not built in argument order, or when the snapshot is no longer
        /// series.Points. It also returns false when a new argument falls before the last stored
        /// key. It returns true when nothing is needed or the append succeeded.
        /// </summary>
        public bool InsertPoints(IEnumerable<RefinedPoint> points)
        {
            if (ShowCrosshair)
            {
                // Only argument-keyed lists built from points the view already sorts come out in
                // order without a re-sort, so other modes cannot be extended in place.
                if (!seriesView!.ShouldSortPoints || !SnapToArgument)
                    return false;

                // double.MinValue lets any argument pass when the list is empty.
                double lastArgument = (crosshairSeriesPointsSortedData.Count > 0) ? crosshairSeriesPointsSortedData[crosshairSeriesPointsSortedData.Count - 1].Value : double.MinValue;

                if (pointsInfo != series.Points || !IsPointsArgumentGreater(points, lastArgument))
                    return false;

                CrosshairDataCalculator calculator = CrosshairDataCalculator.CreateCalculator(seriesView, SnapToArgument, diagram.ScrollingEnabled);

                // The new points are read from pointsInfo starting at prevPointsCount, so the
                // snapshot list must already contain them; the points argument only serves the
                // order check.
                if (ShowSeriesCrosshair)
                    calculator.ProcessPoints(crosshairSeriesPointsSortedData, pointsInfo!, prevPointsCount, pointsInfo!.Count - 1);

                // force false builds lists only for indicators that are new; existing indicator
                // lists grow through UpdateIndicatorData.
                if (pointsInfo!.Count > 1)
                    ProcessIndicatorPoints(calculator, false);

                prevPointsCount = pointsInfo.Count;
            }
            return true;
        }
        /// <summary>
        /// Full rebuild. It takes a fresh snapshot, clears the series list and hands every
        /// indicator list back to the factory. It then reprocesses all points and sorts when the
        /// calculator output is not already in key order. Without a crosshair or axes, it only
        /// empties the lists.
        /// </summary>
        public void UpdatePoints()
        {
            pointsInfo = series.Points;
            if (ShowCrosshair && seriesView!.AxisXData != null && seriesView.AxisYData != null)
            {
                crosshairSeriesPointsSortedData.Clear();
                foreach (CrosshairDataList indicatorData in crosshairIndicatorPointsSortedData.Values)
                    ObjectsFactory.Default.Free(indicatorData);
                crosshairIndicatorPointsSortedData.Clear();

                CrosshairDataCalculator calculator = CrosshairDataCalculator.CreateCalculator(seriesView, SnapToArgument, diagram.ScrollingEnabled);

                if (ShowSeriesCrosshair)
                    calculator.ProcessPoints(crosshairSeriesPointsSortedData, pointsInfo!, 0, pointsInfo.Count - 1);

                if (pointsInfo.Count > 1)
                    ProcessIndicatorPoints(calculator, false);

                // Lists keyed by value, or built from unsorted points, are not in key order, and
                // the binary search needs them sorted.
                if (!SnapToArgument || !seriesView.ShouldSortPoints)
                {
                    crosshairSeriesPointsSortedData.Sort(crosshairComparer);
                    foreach (CrosshairDataList indicatorData in crosshairIndicatorPointsSortedData.Values)
                        indicatorData.Sort(crosshairComparer);
                }
                prevPointsCount = pointsInfo.Count;
            }
            else
            {
                // Indicator lists are emptied here but stay in the dictionary.
                crosshairSeriesPointsSortedData.Clear();
                foreach (CrosshairDataList indicatorData in crosshairIndicatorPointsSortedData.Values)
                    indicatorData.Clear();
            }
        }
        /// <summary>
        /// Refreshes the cached series view after the series changes its view; the sorted lists are
        /// not rebuilt.
        /// </summary>
        public void UpdateSeriesData()
        {
            seriesView = series.SeriesView as IXYSeriesView;
        }
        /// <summary>
        /// Tries the candidates nearest first. A candidate outside the crosshair range lets the
        /// next one be tried. A null or empty point ends the search at once with null.
        /// </summary>
        public CrosshairSeriesPoint? GetCrosshairPoint(CrosshairPaneInfo crosshairPaneInfo, double crosshairArgument, double crosshairValue)
        {
            int[]? valueItemIndices = GetCrosshairPointIndices(crosshairSeriesPointsSortedData, crosshairArgument, crosshairValue);
            if (valueItemIndices != null)
            {
                foreach (int valueItemIndex in valueItemIndices)
                {
                    PointPositionInSeries pointPositionInSeries = CalculatePointPositionInSeries(valueItemIndex);
                    RefinedPoint? refinedPoint = GetCrosshairPoint(valueItemIndex, crosshairArgument, crosshairValue, out double pointArgument, out double pointValue, out int pointIndex);
                    if (refinedPoint != null && !refinedPoint.IsEmpty)
                    {
                        CrosshairSeriesPoint crosshairPoint = CrosshairManager.CreateCrosshairSeriesPoint(diagram, seriesView!, pointArgument, pointValue, crosshairPaneInfo, series, refinedPoint, pointPositionInSeries, pointIndex);
                        if (IsPointInCrosshairRange(crosshairPoint, crosshairPaneInfo))
                            return crosshairPoint;
                    }
                    else
                        return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns null when the indicator has no list, such as a straight-line indicator or one
        /// not processed yet. When crosshairSeriesPointAdded is true, the screen-distance check is
        /// skipped and the first visible candidate is taken.
        /// </summary>
        public CrosshairIndicatorPoint? GetCrosshairIndicatorPoint(IIndicator indicator, CrosshairPaneInfo crosshairPaneInfo, double crosshairArgument, double crosshairValue, bool crosshairSeriesPointAdded)
        {
            if (!crosshairIndicatorPointsSortedData.TryGetValue(indicator, out var crosshairIndicatorSortedData))
                return null;
            int[]? valueItemIndices = GetCrosshairPointIndices(crosshairIndicatorSortedData, crosshairArgument, crosshairValue);
            if (valueItemIndices != null)
            {
                foreach (int valueItemIndex in valueItemIndices)
                {
                    Dictionary<IndicatorValueLevelCore, double>? values = GetIndicatorInfo(crosshairIndicatorSortedData, indicator, valueItemIndex, crosshairArgument, crosshairValue, out double pointArgument, out double pointValue);
                    if (values != null)
                    {
                        CrosshairIndicatorPoint crosshairIndicatorPoint = CrosshairManager.CreateCrosshairIndicatorPoint(diagram, pointArgument, pointValue, series, indicator, values);
                        // An indicator point is accepted without a distance check when the series
                        // point was already added.
                        if (crosshairSeriesPointAdded || IsPointInCrosshairRange(crosshairIndicatorPoint, crosshairPaneInfo))
                            return crosshairIndicatorPoint;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Straight-line indicators are evaluated from their formula with index -1 instead of from
        /// a stored list. The point must pass both the screen-distance and the visual-range checks.
        /// </summary>
        public CrosshairIndicatorPoint? GetCrosshairStraightLineIndicatorPoint(CrosshairPaneInfo crosshairPaneInfo, IIndicator indicator, double crosshairArgument, double crosshairValue)
        {
            double pointArgument, pointValue;
            Dictionary<IndicatorValueLevelCore, double> values;
            if (SnapToArgument)
            {
                values = indicator.GetValuesByIndex(-1, crosshairArgument, crosshairValue);
                pointValue = values[IndicatorValueLevelCore.Value];
                // When snapping by argument, the value is taken at the cursor argument and the
                // argument is recomputed from that value. It is rounded to 5 decimals, as in the
                // other branch, where the argument is computed from the cursor value.
                pointArgument = Math.Round(indicator.GetArgumentByIndex(-1, pointValue, crosshairArgument), 5);
            }
            else
            {
                pointArgument = Math.Round(indicator.GetArgumentByIndex(-1, crosshairValue, crosshairArgument), 5);
                values = indicator.GetValuesByIndex(-1, pointArgument, crosshairValue);
                pointValue = crosshairValue;
            }
            CrosshairIndicatorPoint crosshairPoint = CrosshairManager.CreateCrosshairIndicatorPoint(diagram, pointArgument, pointValue, series, indicator, values);
            if (IsPointInCrosshairRange(crosshairPoint, crosshairPaneInfo) && IsPointInVisualRange(pointArgument, pointArgument, pointValue, indicator.AxisYData))
                return crosshairPoint;
            return null;
        }
        /// <summary>
        /// Extends every existing indicator list with values added since it was last processed. The
        /// lists are not re-sorted afterwards.
        /// </summary>
        public void UpdateIndicatorData()
        {
            if (pointsInfo!.Count > 1)
                ProcessIndicatorPoints(CrosshairDataCalculator.CreateCalculator(seriesView, SnapToArgument, diagram.ScrollingEnabled), true);
        }
    }

    /// <summary>
    /// Immutable pairing of an axis with a value on it.
    /// </summary>
    public struct AxisValuePair
    {
        readonly IAxisData axis;
        readonly double value;

        public IAxisData Axis => axis;
        public double Value => value;

        public AxisValuePair(IAxisData axis, double value)
        {
            this.axis = axis;
            this.value = value;
        }
    }

    /// <summary>
    /// Value on an axis, set by XYZPointProjections after converting it back from the internal
    /// scale. The hash combines the axis and the value.
    /// </summary>
    public struct PointProjectionOnAxis
    {
        readonly IAxisData axis;
        readonly double value;

        public IAxisData Axis => axis;
        public double Value => value;

        public PointProjectionOnAxis(IAxisData axis, double value)
        {
            this.axis = axis;
            this.value = value;
        }
        /// <summary>
        /// Passes Value through the axis's internal-to-native map.
        /// </summary>
        public object CalculateNativeValue() => Axis.AxisScaleTypeMap.InternalToNative(Value);

        public override int GetHashCode() => CYMENEX.Utils.HashCodeHelper.CalculateGeneric(axis, value);
    }

    /// <summary>
    /// Holds at most one projection per axis. Each Add call overwrites the previous projection for
    /// that axis, and an axis never set keeps the default struct with a null axis.
    /// </summary>
    public class XYZPointProjections
    {
        PointProjectionOnAxis axesXValue;
        PointProjectionOnAxis axesYValue;
        PointProjectionOnAxis axesZValue;

        public PointProjectionOnAxis AxesXValue => axesXValue;
        public PointProjectionOnAxis AxesYValue => axesYValue;
        public PointProjectionOnAxis AxesZValue => axesZValue;

        /// <summary>
        /// Converts an internal-scale value back through the axis transformation before storing it.
        /// </summary>
        PointProjectionOnAxis CreatePointProjection(IAxisData axis, double internalValue)
        {
            double refinedValue = axis.AxisScaleTypeMap.Transformation.TransformBackward(internalValue);
            return new PointProjectionOnAxis(axis, refinedValue);
        }
        public void AddAxisXValue(IAxisData axis, double internalArgument)
        {
            axesXValue = CreatePointProjection(axis, internalArgument);
        }
        public void AddAxisZValue(IAxisData axis, double internalArgument)
        {
            axesZValue = CreatePointProjection(axis, internalArgument);
        }
        public void AddAxisYValue(IAxisData axis, double internalValue)
        {
            axesYValue = CreatePointProjection(axis, internalValue);
        }
    }
}
