/*
 * Clusters points onto a grid and emits one point per cell of a strict rectangular grid. While
 * points are assigned, the rows and columns of cells that receive any point are flagged, and
 * CreateClusterPoints skips unflagged rows and columns entirely, so every kept row has a point for
 * every kept column. Occupied cells yield an aggregated point, and empty ones get a centered point
 * whose value averages nearby occupied cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {
    public class StrictPointsCalculator : GridPointsCalculatorBase {
        private const int StartAroundLength = 1;
        private bool[] usedClustersRows;
        private bool[] usedClustersColumns;
        private int unusedRowsInClusters;
        private int unusedColumnsInClusters;
        /// <summary>
        /// For example, 10 cluster rows with 2 never used give a GridSizeX of 8, matching the
        /// number of emitted rows.
        /// </summary>
        public int GridSizeX { get { return ClusterSizeX - unusedRowsInClusters; } }
        public int GridSizeY { get { return ClusterSizeY - unusedColumnsInClusters; } }
        public StrictPointsCalculator(GridClusterPointsFactory factory) : base(factory) { }
        double GetAroundValuesAverage(int indexX, int indexY) {
            int aroundPointsCount = 0;
            double aroundValuesSum = 0;
            int growDelta = StartAroundLength;
            // The search square grows by one cell per pass until it finds points or its half-width
            // exceeds half the larger cluster dimension; with sizes 5 and 3 the limit is 2.5, so
            // half-widths 1 and 2 are tried before NaN is returned.
            double maxDelta = Math.Max((double)ClusterSizeX / 2, (double)ClusterSizeY / 2);
            do {
                int minX = Math.Max(indexX - growDelta, 0);
                int maxX = Math.Min(indexX + growDelta, ClusterSizeX - 1);
                int minY = Math.Max(indexY - growDelta, 0);
                int maxY = Math.Min(indexY + growDelta, ClusterSizeY - 1);
                for(int aroundIndexI = minX; aroundIndexI <= maxX; aroundIndexI++) {
                    for(int aroundIndexJ = minY; aroundIndexJ <= maxY; aroundIndexJ++) {
                        // The average is weighted by point count: cumulative values are summed and
                        // divided by the total non-empty points, and the window is clipped at the
                        // grid edges.
                        if(Clusters[aroundIndexI, aroundIndexJ].NonEmptyPointsCount > 0) {
                            aroundValuesSum += Clusters[aroundIndexI, aroundIndexJ].CumulativeValue;
                            aroundPointsCount += Clusters[aroundIndexI, aroundIndexJ].NonEmptyPointsCount;
                        }
                    }
                }
                growDelta++;
            } while(aroundPointsCount == 0 && growDelta <= maxDelta);
            if(aroundPointsCount == 0)
                return double.NaN;
            return aroundValuesSum / aroundPointsCount;
        }
        RefinedPoint CalculateAveragePoint(int indexX, int indexY) {
            double value = GetAroundValuesAverage(indexX, indexY);
            // Places the filler at the cell center; with MinX 0, StepX 2 and indexX 3 the argument
            // is 7.
            double argument = MinX + StepX * (indexX + 0.5);
            double nextArgument = MinY + StepY * (indexY + 0.5);
            return PointFactory.CreateAggregatedPoint(argument, nextArgument, value, new List<RefinedPoint>());
        }
        protected override RefinedPointsGridCluster[,] CreateEmptyClusters(int countX, int countY) {
            // Flags are reallocated with every cluster set, so no marks carry over from a previous
            // calculation.
            usedClustersRows = new bool[ClusterSizeX];
            usedClustersColumns = new bool[ClusterSizeY];
            return base.CreateEmptyClusters(countX, countY);
        }
        protected override void ProcessPointForCluster(int indexX, int indexY, RefinedPoint point) {
            base.ProcessPointForCluster(indexX, indexY, point);
            usedClustersRows[indexX] = true;
            usedClustersColumns[indexY] = true;
        }
        protected override IList<RefinedPoint> CreateClusterPoints() {
            List<RefinedPoint> resultPoints = new List<RefinedPoint>();
            for(int indexX = 0; indexX < ClusterSizeX; indexX++) {
                if(!usedClustersRows[indexX])
                    continue;
                for(int indexY = 0; indexY < ClusterSizeY; indexY++) {
                    if(!usedClustersColumns[indexY])
                        continue;
                    RefinedPoint point;
                    if (Clusters[indexX, indexY].NonEmptyPointsCount > 0)
                        point = CreateAggregatedPoint(Clusters[indexX, indexY]);
                    else
                        point = CalculateAveragePoint(indexX, indexY);
                    resultPoints.Add(point);
                }
            }
            // Counted here, so GridSizeX and GridSizeY are meaningful only after this method runs.
            unusedRowsInClusters = usedClustersRows.Count(value => !value);
            unusedColumnsInClusters = usedClustersColumns.Count(value => !value);
            return resultPoints;
        }
        protected internal override bool CanProcessPoints(int pointsCount, int gridNodesCount) {
            // Any non-empty grid is processed, whatever the number of points.
            return gridNodesCount > 0;
        }
    }
}
