/*
 * Thins a point series by bucketing points into a rectangular grid over their X and Y arguments
 * and replacing each occupied cell with one point. GridPointsCalculatorBase.Calculate sizes the
 * grid from the data ranges and the requested node count, fills the cells with
 * ProcessPointForCluster, then hands off to the subclass's CreateClusterPoints. Cells holding
 * several points become new aggregated points built by GridClusterPointsFactory at the cell's
 * averages. The grid, ranges and steps are instance state rewritten by each Calculate call.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    /// <summary>
    /// Builds aggregated points for one refined series, using the two scale maps to turn refined X
    /// and Y arguments back into native argument objects.
    /// </summary>
    public class GridClusterPointsFactory
    {
        readonly RefinedSeries refinedSeries;
        readonly AxisScaleTypeMap scaleMapArgumentX;
        readonly AxisScaleTypeMap scaleMapArgumentY;

        public GridClusterPointsFactory(RefinedSeries refinedSeries, AxisScaleTypeMap scaleMapArgumentX, AxisScaleTypeMap scaleMapArgumentY) {
            this.refinedSeries = refinedSeries;
            this.scaleMapArgumentX = scaleMapArgumentX;
            this.scaleMapArgumentY = scaleMapArgumentY;
        }
        public RefinedPoint CreateAggregatedPoint(double argumentX, double argumentY, double value, IList<RefinedPoint> sourcePoints) {
            Scale scaleTypeX = DataItemsHelper.ConvertToScale(refinedSeries.ArgumentScaleType);
            Scale scaleTypeY = DataItemsHelper.ConvertToScale(refinedSeries.ArgumentScaleType2);
            object nativeArgumentX = scaleMapArgumentX.RefinedToNative(argumentX);
            object nativeArgumentY = scaleMapArgumentY.RefinedToNative(argumentY);
            double[] values = new double[1] { value };
            // The point is marked Undefined when GeometricUtils.IsValidDouble rejects the averaged
            // value, and Normal otherwise.
            CorePointState pointState = GeometricUtils.IsValidDouble(value) ? CorePointState.Normal : CorePointState.Undefined;
            AggregatedSeriesPoint point = new AggregatedSeriesPoint(refinedSeries, scaleTypeX, scaleTypeY, nativeArgumentX, nativeArgumentY, values, sourcePoints, 0, sourcePoints.Count, pointState);
            return ObjectsFactory.Default.Create(point, argumentX, argumentY, values, pointState);
        }
    }

    public abstract class GridPointsCalculatorBase
    {
        readonly GridClusterPointsFactory pointFactory;
        RefinedPointsGridCluster[,] clusters;
        MinMaxValues rangeX;
        MinMaxValues rangeY;
        /// <summary>
        /// Steps start at 1.0 so an axis with zero spread still yields cell index 0 for every
        /// point.
        /// </summary>
        double stepX = 1.0;
        double stepY = 1.0;
        int countX;
        int countY;
        /// <summary>
        /// Called only after every point has been placed in Clusters; builds the result list from
        /// the filled cells.
        /// </summary>
        protected abstract IList<RefinedPoint> CreateClusterPoints();

        protected GridClusterPointsFactory PointFactory { get { return pointFactory; } }
        protected double MinX { get { return rangeX.Min; } }
        protected double MinY { get { return rangeY.Min; } }
        protected double StepX { get { return stepX; } }
        protected double StepY { get { return stepY; } }
        protected internal int ClusterSizeX { get { return countX; } }
        protected internal int ClusterSizeY { get { return countY; } }
        protected internal RefinedPointsGridCluster[,] Clusters { get { return clusters; } }

        protected GridPointsCalculatorBase(GridClusterPointsFactory factory) {
            this.pointFactory = factory;
        }
        /// <summary>
        /// Takes the first and last points' arguments as the X range, so the list must already be
        /// ordered by Argument.
        /// </summary>
        MinMaxValues GetRangeX(IList<RefinedPoint> points) {
            return new MinMaxValues(points[0].Argument, points[points.Count - 1].Argument);
        }
        MinMaxValues GetRangeY(IList<RefinedPoint> points) {
            double minY = double.MaxValue;
            double maxY = double.MinValue;
            foreach (RefinedPoint point in points) {
                minY = Math.Min(minY, point.ArgumentY);
                maxY = Math.Max(maxY, point.ArgumentY);
            }
            return new MinMaxValues(minY, maxY);
        }
        /// <summary>
        /// A threshold that is zero, negative or above the point count falls back to the point
        /// count, which the simple calculator then treats as nothing to thin.
        /// </summary>
        int CorrectGridNodesCount(int realCount, int thresholdCount) {
            if (thresholdCount <= 0 || thresholdCount > realCount)
                return realCount; 
            return thresholdCount;
        }
        /// <summary>
        /// Splits gridNodesCount cells between the axes in proportion to their spreads; a zero
        /// count on either axis tells Calculate to leave the points unchanged.
        /// </summary>
        void UpdateMetrics(IList<RefinedPoint> points, int gridNodesCount) {
            rangeX = GetRangeX(points);
            rangeY = GetRangeY(points);
            // All points share one X and one Y, so no grid is built.
            if (rangeX.Delta == 0 && rangeY.Delta == 0) {
                countX = countY = 0;
                return;
            }
            // With no X spread, all nodes go along Y, giving a single column.
            if (rangeX.Delta == 0) {
                countX = 1;
                stepX = 1.0;
                countY = gridNodesCount;
                stepY = rangeY.Delta / countY;
                return;
            }
            if (rangeY.Delta == 0) {
                countY = 1;
                stepY = 1.0;
                countX = gridNodesCount;
                stepX = rangeX.Delta / countX;
                return;
            }
            // Example: X delta 10, Y delta 5, 8 nodes gives r = 2, sqrt(8 / 2) = 2, countX = 4,
            // countY = 8 / 4 = 2, and both steps are 2.5. If countX exceeds the node count, countY
            // becomes 0 and Calculate returns early.
            double r = rangeX.Delta / rangeY.Delta;
            double sqrd = Math.Sqrt((double)gridNodesCount / r);
            countX = (int)(sqrd * r);
            countY = countX > 0 ? gridNodesCount / countX : 0;
            stepX = rangeX.Delta / countX;
            stepY = rangeY.Delta / countY;
        }
        /// <summary>
        /// A cell with one non-empty point keeps its first stored point rather than building a new
        /// one.
        /// </summary>
        protected RefinedPoint CreateAggregatedPoint(RefinedPointsGridCluster cluster) {
            if (cluster.NonEmptyPointsCount == 1)
                return cluster.Points[0];
            return pointFactory.CreateAggregatedPoint(cluster.AverageArgumentX, cluster.AverageArgumentY, cluster.AverageValue, cluster.Points);
        }
        protected virtual RefinedPointsGridCluster[,] CreateEmptyClusters(int countX, int countY) {
            RefinedPointsGridCluster[,] clusters = new RefinedPointsGridCluster[countX, countY];
            for (int x = 0; x < countX; x++)
                for (int y = 0; y < countY; y++)
                    clusters[x, y] = new RefinedPointsGridCluster();
            return clusters;
        }
        protected virtual void ProcessPointForCluster(int indexX, int indexY, RefinedPoint point) {
            clusters[indexX, indexY].AddPoint(point);
        }
        protected internal abstract bool CanProcessPoints(int pointsCount, int gridNodesCount);
        /// <summary>
        /// Returns the input list itself whenever the subclass declines the counts or the grid
        /// collapses to zero cells.
        /// </summary>
        public IList<RefinedPoint> Calculate(IList<RefinedPoint> points, int thresholdPointsCount) {
            int pointsCount = points.Count;
            int newGridNodesCount = CorrectGridNodesCount(pointsCount, thresholdPointsCount);
            if (!CanProcessPoints(pointsCount, newGridNodesCount))
                return points; 
            UpdateMetrics(points, newGridNodesCount);
            if (countX == 0 || countY == 0)
                return points; 
            clusters = CreateEmptyClusters(countX, countY);
            foreach (RefinedPoint point in points) {
                // Math.Min pulls the maximum-argument point into the last cell: with min 0, step
                // 2.5 and 4 columns, argument 10 gives 4, clamped to 3.
                int indexX = Math.Min((int)((point.Argument - MinX) / stepX), countX - 1);
                int indexY = Math.Min((int)((point.ArgumentY - MinY) / stepY), countY - 1);
                ProcessPointForCluster(indexX, indexY, point);
            }
            return CreateClusterPoints();
        }
    }

    /// <summary>
    /// Emits one point per occupied cell, walking X columns outer and Y rows inner.
    /// </summary>
    public class SimpleGridPointsCalculator : GridPointsCalculatorBase
    {
        public SimpleGridPointsCalculator(GridClusterPointsFactory factory)
            : base(factory) {
        }
        protected override IList<RefinedPoint> CreateClusterPoints() {
            List<RefinedPoint> newPoints = new List<RefinedPoint>();
            RefinedPointsGridCluster[,] clusters = Clusters;
            int boundX1 = clusters.GetUpperBound(0);
            int boundY1 = clusters.GetUpperBound(1);
            for (int indexX = clusters.GetLowerBound(0); indexX <= boundX1; indexX++) {
                for (int indexY = clusters.GetLowerBound(1); indexY <= boundY1; indexY++) {
                    RefinedPointsGridCluster cluster = clusters[indexX, indexY];
                    // Cells with no non-empty points add nothing to the result.
                    if (cluster.NonEmptyPointsCount == 0)
                        continue; 
                    RefinedPoint newPoint = CreateAggregatedPoint(cluster);
                    newPoints.Add(newPoint);
                }
            }
            return newPoints;
        }
        /// <summary>
        /// Thins only when the node count is positive and strictly below the point count, so at
        /// least two points reach the range code.
        /// </summary>
        protected internal override bool CanProcessPoints(int pointsCount, int gridNodesCount) {
            return gridNodesCount > 0 && gridNodesCount < pointsCount;
        }
    }
}
