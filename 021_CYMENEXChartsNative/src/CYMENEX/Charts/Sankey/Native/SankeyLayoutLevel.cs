/*
 * Models one column of a Sankey layout as its list of node layouts. It also keeps the vertical
 * bands (breaks) where links crossing the column pass, and the free gaps (holes) between those
 * bands where nodes can be stacked. Callers add breaks with AddBreak. The first read of Holes then
 * builds the holes from the breaks present at that moment, and breaks added afterwards do not
 * change them. Each hole tracks its remaining height as nodes are admitted and can later re-space
 * its nodes vertically inside itself.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Sankey.Native {

    public class SankeyLayoutLevel : List<SankeyNodeLayoutInfo> {
        const int MinHoleHeightValue = 5;
        DXRectangle layoutBounds;
        List<DXRectangle> breaks;
        List<SankeyLevelHole> holes;
        /// <summary>
        /// Built lazily on first read, so all breaks must be added before then. The level must hold
        /// at least one node, because CreateHoles reads this[0].
        /// </summary>
        public List<SankeyLevelHole> Holes {
            get {
                if (holes == null) {
                    holes = new List<SankeyLevelHole>();
                    CreateHoles();
                }
                return holes;
            }
        }
        /// <summary>
        /// True only when breaks exist, at least one hole was produced, and some node's bounds
        /// intersect a break. Once breaks exist, reading this builds the holes.
        /// </summary>
        public bool ShouldResolveOverlapping { 
            get { return breaks != null && breaks.Count != 0 && Holes != null && Holes.Count != 0 && GetShouldResolveOverlapping(); } 
        }
        public SankeyLayoutLevel(DXRectangle layoutBounds) {
            this.layoutBounds = layoutBounds;
        }
        bool GetShouldResolveOverlapping() {
            foreach (var node in this)
                foreach (var bounds in breaks)
                    if (DXRectangle.IsIntersected(node.Bounds, bounds))
                        return true;
            return false;
        }
        /// <summary>
        /// Sorts breaks by Top and merges each neighbouring intersecting pair, staying on the same
        /// index so the merged band is tested against the next one too; e.g. bands 10–20, 15–30 and
        /// 40–50 become 10–30 and 40–50.
        /// </summary>
        void UniteIntersectedBreaks() {
            breaks.Sort((bounds1, bounds2) => bounds1.Top.CompareTo(bounds2.Top));
            int i = 0;
            while (i < breaks.Count - 1) {
                DXRectangle bounds1 = breaks[i];
                DXRectangle bounds2 = breaks[i + 1];
                if (DXRectangle.IsIntersected(bounds1, bounds2)) {
                    breaks[i] = DXRectangle.Union(bounds1, bounds2);
                    breaks.RemoveAt(i + 1);
                }
                else
                    i++;
            }
        }
        void CreateHoles() {
            // Holes and breaks are 1-pixel-wide rectangles at the first node's left edge, so only
            // their vertical extent matters.
            int x = this[0].Bounds.Left;
            // Without breaks, the whole layout height is one hole.
            if (breaks == null || breaks.Count == 0) {
                holes.Add(new SankeyLevelHole(new DXRectangle(x, layoutBounds.Top, 1, layoutBounds.Height), layoutBounds));
                return;
            }
            UniteIntersectedBreaks();
            // The gap above the first band becomes a hole only when that band's Top is at least
            // the larger of layoutBounds.Top and MinHoleHeightValue.
            if (breaks[0].Top >= Math.Max(layoutBounds.Top, MinHoleHeightValue))
                holes.Add(new SankeyLevelHole(new DXRectangle(x, layoutBounds.Top, 1, breaks[0].Top - layoutBounds.Top), layoutBounds));
            // After each band, the gap reaches the next band's top or, for the last band, the
            // layout bottom, and gaps under MinHoleHeightValue are dropped. With layout 0–100 and
            // bands 20–30 and 33–60, the top hole is 0–20, the 3-pixel gap is skipped, and 60–100
            // becomes a hole.
            for (int i = 0; i < breaks.Count; i++) {
                int holeHeight = 0;
                if (i == breaks.Count - 1) 
                    holeHeight = layoutBounds.Bottom - breaks[i].Bottom;
                else 
                    holeHeight = breaks[i + 1].Top - breaks[i].Bottom;
                if (holeHeight >= MinHoleHeightValue)
                    holes.Add(new SankeyLevelHole(new DXRectangle(x, breaks[i].Bottom, 1, holeHeight), layoutBounds));
            }
        }
        public void AddBreak(int startCoord, int endCoord) {
            if (breaks == null) 
                breaks = new List<DXRectangle>();
            // The band's height is endCoord minus startCoord, and the level must already hold a
            // node.
            DXRectangle bounds = new DXRectangle(this[0].Bounds.Left, startCoord, 1, endCoord - startCoord);
            breaks.Add(bounds);
        }
        public class SankeyLevelHole {
            const int AllowedOverlappingDelta = 3;
            int avaliableSpace;
            DXRectangle holeBounds, controlBounds;
            List<SankeyNodeLayoutInfo> nodes;
            public int AvailableSpace { get { return avaliableSpace; } }
            public List<SankeyNodeLayoutInfo> Nodes {
                get {
                    if (nodes == null)
                        nodes = new List<SankeyNodeLayoutInfo>();
                    return nodes;
                }
            }
            public SankeyLevelHole(DXRectangle bounds, DXRectangle layoutBounds) {
                holeBounds = bounds;
                controlBounds = layoutBounds;
                avaliableSpace = bounds.Height;
            }
            /// <summary>
            /// Admits the node when the remaining space covers its height plus one spacing per node
            /// already held, less AllowedOverlappingDelta, but deducts only the node height. E.g.
            /// with space 100, spacing 10 and two nodes held, a node of 85 needs 85 + 20 − 3 = 102
            /// and is refused.
            /// </summary>
            public bool AddNode(SankeyNodeLayoutInfo node, int minimalSpaceBetweenNodes) {
                if (avaliableSpace < node.Bounds.Height + Nodes.Count * minimalSpaceBetweenNodes - AllowedOverlappingDelta)
                    return false;
                avaliableSpace -= node.Bounds.Height;
                nodes.Add(node);
                return true;
            }
            /// <summary>
            /// Empties the hole and restores its full height so it can be filled again.
            /// </summary>
            public void Clear() {
                nodes.Clear();
                avaliableSpace = holeBounds.Height;
            }
            /// <summary>
            /// Spreads the free height evenly per node, never below the minimum spacing, centers
            /// the resulting stack, and places each next node one gap below the previous bottom.
            /// E.g. a hole at 200 with height 100 and nodes of 20 and 30 gives gap max(10, 25) = 25
            /// and shift (100 − 75) / 2 = 12, so the tops are 212 and 257.
            /// </summary>
            public void CenterNodesInTheHole(int minimalSpaceBetweenNodes) {
                if (nodes == null || nodes.Count == 0) return;
                int nodesSumHeight = 0;
                foreach (SankeyNodeLayoutInfo node in nodes) {
                    nodesSumHeight += node.Bounds.Height;
                }
                int spaceHeight = Math.Max(minimalSpaceBetweenNodes, (holeBounds.Height - nodesSumHeight) / nodes.Count); 
                int topShift = (holeBounds.Height - (nodesSumHeight + (nodes.Count - 1) * spaceHeight)) / 2;
                for (int i = 0; i < nodes.Count; i++) {
                    SankeyNodeLayoutInfo node = nodes[i];
                    if (i == 0) {
                        // The first node is never placed above the layout's top edge, even when
                        // the stack is taller than the hole.
                        node.Bounds = new DXRectangle(node.Bounds.Left, Math.Max(controlBounds.Top, holeBounds.Top + topShift), node.Bounds.Width, node.Bounds.Height);
                        continue;
                    }
                    node.Bounds = new DXRectangle(node.Bounds.Left, nodes[i - 1].Bounds.Bottom + spaceHeight, node.Bounds.Width, node.Bounds.Height);
                }
            }
        }
    }
}
