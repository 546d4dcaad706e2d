/*
 * Moves nodes out of the way of links that skip over their column. Levels are walked left to
 * right, and each level's links that jump past later levels are projected onto those levels as
 * breaks. By the time a level is reached, all breaks from earlier levels are in place before its
 * holes are built. A level whose nodes hit a break has its nodes packed into holes, first in
 * existing order and then smallest-first. On success the nodes are centered in their holes and the
 * linked neighbouring nodes re-sort their links.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Sankey.Native {
    public static class SankeyOverlappingResolver {
        const int MinimalSpaceBetweenNodes = 10;
        /// <summary>
        /// Greedy fill: each node goes into the current hole or, if refused, the walk moves to the
        /// next hole without going back. Running out of holes clears every hole and returns false.
        /// </summary>
        static bool FillHolesWithNodes(List<SankeyLayoutLevel.SankeyLevelHole> holes, List<SankeyNodeLayoutInfo> nodes) {
            int currentStackIndex = 0;
            int nodeIndex = 0;
            while (nodeIndex < nodes.Count) {
                SankeyNodeLayoutInfo node = nodes[nodeIndex];
                if (currentStackIndex >= holes.Count) {
                    foreach (SankeyLayoutLevel.SankeyLevelHole hole in holes)
                        hole.Clear();
                    return false;
                }
                SankeyLayoutLevel.SankeyLevelHole currentHole = holes[currentStackIndex];
                if (currentHole.AddNode(node, MinimalSpaceBetweenNodes))
                    nodeIndex++;
                else
                    currentStackIndex++;
            }
            return true;
        }
        static void AddBreaksToNextLevels(List<SankeyLayoutLevel> levels, SankeyLayoutLevel level) {
            foreach (SankeyNodeLayoutInfo node in level) {
                if (node.TargetLinks == null)
                    continue;
                foreach (SankeyLinkLayoutInfo linkInfo in node.TargetLinks) {
                    // Links into the adjacent level cross no intermediate column.
                    if (linkInfo.Target.LevelIndex - node.LevelIndex <= 1)
                        continue;
                    // For each skipped level, the link's top edge is interpolated linearly between
                    // the source's and target's left edges, with offsets and the result truncated
                    // to int. E.g. a source at x 0, y 110 and a target at x 300, y 200 give y 140
                    // at a level at x 100, and a width of 15 yields a band 140–155.
                    for (int i = node.LevelIndex + 1; i < linkInfo.Target.LevelIndex; i++) { 
                        double nodeX = node.Bounds.Left;
                        double targetX = linkInfo.Target.Bounds.Left;
                        double nodeY = node.Bounds.Top + (int)linkInfo.SourceYOffsetCoordinate;
                        double targetY = linkInfo.Target.Bounds.Top + (int)linkInfo.TargetYOffsetCoordinate;
                        double levelX = levels[i][0].Bounds.Left;
                        double levelY = (levelX - nodeX) / (targetX - nodeX) * (targetY - nodeY) + nodeY;
                        levels[i].AddBreak((int)levelY, (int)levelY + (int)linkInfo.Width); 
                    }
                }
            }
        }
        public static void ResolveOverlapping(ICollection<SankeyNodeLayoutInfo> nodes, List<SankeyLayoutLevel> levels) {
            // The last level is skipped, since no later level can receive its breaks, and the
            // first level is never repacked but still projects breaks.
            for (int i = 0; i < levels.Count - 1; i++) {
                SankeyLayoutLevel level = levels[i];
                if (i != 0 && level.ShouldResolveOverlapping) {
                    bool result = FillHolesWithNodes(level.Holes, level);
                    if (!result) {
                        // The failed pass cleared all holes, so the retry starts from full
                        // capacity, pairing the smallest holes with the shortest nodes first.
                        var holesSorted = level.Holes.OrderBy(hole => hole.AvailableSpace).ToList();
                        var nodesSorted = level.OrderBy(node => node.Bounds.Height).ToList();
                        result = FillHolesWithNodes(holesSorted, nodesSorted);
                    }
                    // Nodes are repositioned only if one of the passes placed every node;
                    // otherwise the level keeps its current positions.
                    if (result) {
                        foreach (var hole in level.Holes) {
                            hole.CenterNodesInTheHole(MinimalSpaceBetweenNodes);
                        }
                        // Linked neighbouring nodes re-sort their links because this level's node
                        // positions changed.
                        foreach (var node in level) {
                            if (node.TargetLinks != null) {
                                foreach (var link in node.TargetLinks) 
                                    link.Target.SortTargetAndSourceLinks();
                            }
                            if (node.SourceLinks != null) {
                                foreach (var link in node.SourceLinks)
                                    link.Source.SortTargetAndSourceLinks();
                            }
                        }
                    }
                }
                AddBreaksToNextLevels(levels, level);
            }
        }
    }
}
