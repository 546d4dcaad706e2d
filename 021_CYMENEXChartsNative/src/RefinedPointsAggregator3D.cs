/*
 * Splits refined points into 3D clusters by their internal X and Z arguments. Each run of
 * consecutive points with the same X reuses that run's clusters by matching Z. A change of X
 * always starts new clusters, so X values that come back later form separate clusters. Example: X
 * 0,0,0,1,0 with Z 5,6,5,5,5 gives (0,5) with two points, then (0,6), (1,5) and another (0,5).
 */
using System.Collections.Generic;
using CYMENEX.Data.ValueObjects;
using CYMENEX.Data.ValueObjects.ScaleTypeMap;

namespace CYMENEX.Charts.Native
{
    public class RefinedPointsAggregator3D
    {
        readonly AxisScaleTypeMap axisXScaleMap;
        readonly AxisScaleTypeMap axisZScaleMap;

        public RefinedPointsAggregator3D(AxisScaleTypeMap axisXScaleMap, AxisScaleTypeMap axisZScaleMap)
        {
            this.axisXScaleMap = axisXScaleMap;
            this.axisZScaleMap = axisZScaleMap;
        }

        public IList<RefinedPointsCluster3D> ClusterPoints(IList<RefinedPoint> points)
        {
            List<RefinedPointsCluster3D> allClusters = new List<RefinedPointsCluster3D>();
        
            // NaN never equals any value, so the first point always opens a cluster.
            double previousArgument = double.NaN;
            int indexOfFirstClusterOfCurrentArgument = -1;
            for (int i = 0; i < points.Count; i++)
            {
                double cX = axisXScaleMap.RefinedToInternal(points[i].Argument);
                double cZ = axisZScaleMap.RefinedToInternal(points[i].ArgumentY);
                              
                int clusterWithTheSameArgumentZ = -1;
                if (cX != previousArgument)
                {
                    allClusters.Add(new RefinedPointsCluster3D(cX, cZ));
                    indexOfFirstClusterOfCurrentArgument = allClusters.Count - 1;
                    clusterWithTheSameArgumentZ = indexOfFirstClusterOfCurrentArgument;
                    previousArgument = cX;
                }
                else
                {
                    // Scans only the clusters of the current X run, linearly, for one with the
                    // same Z.
                    for (int j = indexOfFirstClusterOfCurrentArgument; j < allClusters.Count; j++)
                    {
                        if (allClusters[j].ArgumentY == cZ)
                        {
                            clusterWithTheSameArgumentZ = j;
                            break;
                        }
                    }
                    
                    if (clusterWithTheSameArgumentZ == -1)
                    {
                        allClusters.Add(new RefinedPointsCluster3D(cX, cZ));
                        clusterWithTheSameArgumentZ = allClusters.Count - 1;
                    }
                }
                allClusters[clusterWithTheSameArgumentZ].AddPoint(points[i]);
            }
            return allClusters;                 
        }
    }
}
