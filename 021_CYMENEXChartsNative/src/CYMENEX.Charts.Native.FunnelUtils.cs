/*
 * Holds plain data for funnel labels. FunnelPointInfo keeps four corner points as settable
 * properties. FunnelLabelInfo ties a refined point and a label size to such a corner set, all set
 * once at construction.
 */
using CYMENEX.Utils;
using CYMENEX.Data;

namespace CYMENEX.Charts.Native {
    public class FunnelPointInfo {
        public GRealPoint2D TopLeftPoint { get; set; }
        public GRealPoint2D TopRightPoint { get; set; }
        public GRealPoint2D BottomLeftPoint { get; set; }
        public GRealPoint2D BottomRightPoint { get; set; }
    }
    public class FunnelLabelInfo {
        readonly RefinedPoint refinedPoint;
        readonly GRealSize2D labelSize;
        readonly FunnelPointInfo pointInfo;

        public RefinedPoint RefinedPoint { get { return refinedPoint; } }
        public GRealSize2D LabelSize { get { return labelSize; } }
        public FunnelPointInfo PointInfo { get { return pointInfo; } }

        /// <summary>
        /// The FunnelPointInfo reference is stored, so later changes to its corner properties show
        /// through PointInfo.
        /// </summary>
        public FunnelLabelInfo(RefinedPoint refinedPoint, GRealSize2D labelSize, FunnelPointInfo pointInfo) {
            this.refinedPoint = refinedPoint;
            this.labelSize = labelSize;
            this.pointInfo = pointInfo;
        }
    }
}
