/*
 * Builds the eight points that outline one link's band between its source and target nodes. A top
 * and a bottom edge each run through four points: the source's right side, two inner control
 * points and the target's left side. Each edge is offset vertically by the link's per-node Y
 * offset.
 */
using CYMENEX.Charts.Native;
using CYMENEX.Utils;
using System;
using System.Linq;

namespace CYMENEX.Charts.Sankey.Native {
    public class LinkPointsCalculator {
        readonly SankeyLinkLayoutInfo info;
        readonly DXRectangle sBounds, tBounds;
        readonly int additionalPointXOffset;
        public LinkPointsCalculator(SankeyLinkLayoutInfo info) {
            this.info = info;
            sBounds = info.Source.Bounds;
            tBounds = info.Target.Bounds;
            // Both inner points sit at the horizontal midpoint of the gap. For a source Right of
            // 100 and a target Left of 200 the offset is 50, so Second and Third both have x =
            // 150.
            additionalPointXOffset = (tBounds.Left - sBounds.Right) / 2;
        }

        /// <summary>
        /// The Y coordinate is clamped to the node's bottom so a link never starts or ends below
        /// its node.
        /// </summary>
        public GRealPoint2D FirstTop { get { return new GRealPoint2D(sBounds.Right, Math.Min(sBounds.Top + info.SourceYOffsetCoordinate, sBounds.Bottom)); } }
        public GRealPoint2D SecondTop { get { return new GRealPoint2D(sBounds.Right + additionalPointXOffset, Math.Min(sBounds.Top + info.SourceYOffsetCoordinate, sBounds.Bottom)); } }
        public GRealPoint2D ThirdTop { get { return new GRealPoint2D(tBounds.Left - additionalPointXOffset, Math.Min(tBounds.Top + info.TargetYOffsetCoordinate, tBounds.Bottom)); } }
        public GRealPoint2D FourthTop { get { return new GRealPoint2D(tBounds.Left, Math.Min(tBounds.Top + info.TargetYOffsetCoordinate, tBounds.Bottom)); } }
        /// <summary>
        /// Bottom points add the link width to the top edge's offset, so band thickness equals the
        /// link width unless clamping squeezes it.
        /// </summary>
        public GRealPoint2D FirstBottom { get { return new GRealPoint2D(sBounds.Right, Math.Min(sBounds.Top + info.SourceYOffsetCoordinate + info.Width, sBounds.Bottom)); } }
        public GRealPoint2D SecondBottom { get { return new GRealPoint2D(sBounds.Right + additionalPointXOffset, Math.Min(sBounds.Top + info.SourceYOffsetCoordinate + info.Width, sBounds.Bottom)); } }
        public GRealPoint2D ThirdBottom { get { return new GRealPoint2D(tBounds.Left - additionalPointXOffset, Math.Min(tBounds.Top + info.TargetYOffsetCoordinate + info.Width, tBounds.Bottom)); } }
        public GRealPoint2D FourthBottom { get { return new GRealPoint2D(tBounds.Left, Math.Min(tBounds.Top + info.TargetYOffsetCoordinate + info.Width, tBounds.Bottom)); } }
    }
}
