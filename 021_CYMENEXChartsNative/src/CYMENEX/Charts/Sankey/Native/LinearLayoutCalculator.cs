/*
 * Runs a full linear Sankey layout through an injected algorithm. It first passes that algorithm a
 * node ordering and the view options. It then places the nodes and sets up the link coordinates.
 * If the algorithm asks for it, overlaps are resolved and node bounds are computed a second time.
 * Link ordering is refreshed after each placement pass.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Charts.Native;

namespace CYMENEX.Charts.Sankey.Native {
    public class LinearLayoutCalculator<T> {
        readonly ISankeyLinearLayoutAlgorithm linearLayoutAlgorithm;
        public LinearLayoutCalculator(ISankeyLinearLayoutAlgorithm layoutAlgorithm) {
            linearLayoutAlgorithm = layoutAlgorithm;
        }
        void InitLinearLayoutAlgorithm(INodesCreator<T> nodesCreator, ISankeyLayoutOptionsProvider<T> layoutOptions) {
            Comparison<SankeyNodeLayoutInfo> sorter = null;
            // The algorithm gets a null comparison unless both a nodes creator and a comparer are
            // present. This replaces any comparison left over from an earlier call.
            if(nodesCreator != null && layoutOptions.NodeComparer != null)
                sorter = (x, y) => {
                    T a = nodesCreator.GetNode(x);
                    T b = nodesCreator.GetNode(y);
                    return layoutOptions.NodeComparer.Compare(a, b);
                };
            linearLayoutAlgorithm.NodeComparison = sorter;

            linearLayoutAlgorithm.ViewOptions = layoutOptions.ViewOptions;
        }

        public bool Calculate(CYMENEX.Utils.DXRectangle bounds, ICollection<SankeyNodeLayoutInfo> nodes, INodesCreator<T> nodesCreator, ISankeyLayoutOptionsProvider<T> layoutOptions) {
            if(bounds.Width == 0 || bounds.Height == 0 || nodes?.Count == 0) return false;
            InitLinearLayoutAlgorithm(nodesCreator, layoutOptions);
            if(!linearLayoutAlgorithm.CalculateNodeBoundsInternal(nodes, bounds)) return false;
            foreach(SankeyNodeLayoutInfo info in nodes)
                info.InitLinkCoordinates();
            foreach(SankeyNodeLayoutInfo info in nodes)
                info.SortTargetAndSourceLinksRecursive();
            // The overlap resolver moves nodes between levels' positions. That is why bounds are
            // recomputed and links re-sorted afterwards, so link order matches the final node
            // positions.
            if(linearLayoutAlgorithm.ResolveOverlapping)
                SankeyOverlappingResolver.ResolveOverlapping(nodes, linearLayoutAlgorithm.Levels);
            linearLayoutAlgorithm.CalculateNodeBounds(nodes, bounds);
            foreach(SankeyNodeLayoutInfo info in nodes)
                info.SortTargetAndSourceLinksRecursive();
            return true;
        }
    }
}
