/*
 * Turns a node graph into pixel rectangles for a column-based Sankey layout.
 * CalculateNodeBoundsInternal first assigns columns by longest path from source nodes and moves
 * nodes without outgoing links to the last column. It then groups nodes into levels and optionally
 * sorts them. Next it derives node width, vertical gap and column spacing from the bounds, picks
 * one pixels-per-weight scale that lets every level fit, and stacks nodes top-down. The alignment
 * calculator then shifts each column vertically.
 */
using CYMENEX.Charts;
using CYMENEX.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CYMENEX.Charts.Sankey.Native {
    public class SankeyLayoutAlgorithmCore : ISankeyLinearLayoutAlgorithm, ISankeyLayoutAlgorithm {
        int nodeWidth;
        int verticalNodeIndent;
        int distanceBetweenLevels;
        DXRectangle bounds;
        /// <summary>
        /// Swapped by the NodeAlignment setter; centering is the default.
        /// </summary>
        ISankeyAlignmentCalculator alignmentCalculator = SankeyAlignmentToCalculatorConverter.Convert(SankeyNodeAlignmentCore.Center);

        public List<SankeyLayoutLevel> Levels { get; set; }
        public Comparison<SankeyNodeLayoutInfo> NodeComparison { get; set; }
        public ISankeyViewOptionsProvider ViewOptions { get; set; }
        public bool ResolveOverlapping { get; set; } = true;


        public SankeyNodeAlignmentCore NodeAlignment {
            get {
                return nodeAlignment;
            }
            set {
                alignmentCalculator = SankeyAlignmentToCalculatorConverter.Convert(value);
                nodeAlignment = value;
            }
        }

        /// <summary>
        /// Uses the smallest ratio over levels so the tallest level fits. Example: height 500, a
        /// level of 3 nodes with indent 20 leaves 460; with total weight 46 that gives 10 pixels
        /// per unit.
        /// </summary>
        double CalculateSizePerWeight() {
            double minK = double.MaxValue;
            for(int i = 0; i < Levels.Count; i++) {
                double height = bounds.Height - (Levels[i].Count - 1) * verticalNodeIndent;
                double totalWeight = 0;
                foreach(SankeyNodeLayoutInfo node in Levels[i])
                    totalWeight += node.TotalWeight;
                minK = Math.Min(minK, height / totalWeight);
            }

            return minK;
        }

        void CalculateLayoutProperties() {
            // Example: width 800 with 4 levels caps node width at 800/4 - 4 = 196. The automatic
            // gap is height over five times the largest level, so 500 and 5 nodes give 20; a
            // manual gap can only shrink it.
            nodeWidth = Math.Min(ViewOptions.NodeWidth, bounds.Width / Levels.Count - Levels.Count);
            verticalNodeIndent = bounds.Height / (Levels.Select(x => x.Count).Max() * 5);
            if(!ViewOptions.AutoVerticalNodeIndent)
                verticalNodeIndent = Math.Min(Math.Max(0, ViewOptions.VerticalNodeIndent), verticalNodeIndent);
            // Space left after all node columns is split evenly between the gaps.
            distanceBetweenLevels = (bounds.Width - nodeWidth * Levels.Count) / (Levels.Count - 1);
        }

        void CreateLevels(IEnumerable<ISankeyNodeLayoutItem> nodes) {
            // Order matters: levels must exist before targetless nodes are moved to the maximum,
            // and grouping reads the final indexes.
            int maxLevelIndex = AssignLevelIndexes(nodes);

            MoveTargetlessNodesToLastLevel(nodes, maxLevelIndex);

            GroupNodesIntoLevels(nodes);
            if(NodeComparison != null) {
                foreach(SankeyLayoutLevel level in Levels) level.Sort(NodeComparison);
            }
        }

        /// <summary>
        /// Starts propagation only from nodes with no incoming links and returns the deepest level
        /// reached, or -1 for no nodes.
        /// </summary>
        private int AssignLevelIndexes(IEnumerable<ISankeyNodeLayoutItem> nodes) {
            int maxLevelIndex;
            foreach(ISankeyNodeLayoutItem node in nodes)
                if(node.InputLinks == null || node.InputLinks.Count == 0)
                    ((SankeyNodeLayoutInfo)node).SpreadLevelIndexToChildren(0);

            maxLevelIndex = -1;
            foreach(ISankeyNodeLayoutItem node in nodes)
                maxLevelIndex = Math.Max(maxLevelIndex, node.LevelIndex);
            return maxLevelIndex;
        }

        void GroupNodesIntoLevels(IEnumerable<ISankeyNodeLayoutItem> nodes) {
            Levels = new List<SankeyLayoutLevel>();
            foreach(ISankeyNodeLayoutItem node in nodes) {
                while(Levels.Count - 1 < node.LevelIndex)
                    Levels.Add(new SankeyLayoutLevel(bounds));
                Levels[node.LevelIndex].Add((SankeyNodeLayoutInfo)node);
            }
        }

        /// <summary>
        /// Sink nodes are pinned to the last column so every flow ends at the right edge.
        /// </summary>
        void MoveTargetlessNodesToLastLevel(IEnumerable<ISankeyNodeLayoutItem> nodes, int maxLeveIndex) {
            foreach(ISankeyNodeLayoutItem node in nodes)
                if(node.OutputLinks == null || node.OutputLinks.Count == 0)
                    node.LevelIndex = maxLeveIndex;
        }

        /// <summary>
        /// Places nodes column by column: left comes from the column index, and each top sits one
        /// gap below the previous node. Height is weight times scale, truncated to int and at least
        /// 1. Fails as soon as the node width is not positive.
        /// </summary>
        bool TryCalculateNodeBounds(double sizePerWeight) {
            for(int i = 0; i < Levels.Count; i++) {
                int restHeight = bounds.Height;
                for(int j = 0; j < Levels[i].Count; j++) {
                    SankeyNodeLayoutInfo buffNode = Levels[i][j];
                    SankeyNodeLayoutInfo prevBuffNode = j > 0 ? Levels[i][j - 1] : null;

                    int left = bounds.Left + (distanceBetweenLevels + nodeWidth) * i;
                    int top = bounds.Top;
                    if(prevBuffNode != null) {
                        top = prevBuffNode.Bounds.Bottom + verticalNodeIndent;
                        restHeight -= verticalNodeIndent;
                    }
                    int currentHeight = (int)(sizePerWeight * buffNode.TotalWeight);
                    currentHeight = Math.Max(1, currentHeight);

                    restHeight -= currentHeight;

                    if(nodeWidth <= 0 || currentHeight <= 0)
                        return false;
                    buffNode.Bounds = new DXRectangle(left, top, nodeWidth, currentHeight);
                }
            }
            return true;
        }
        /// <summary>
        /// Entry point that stores the bounds for every later step. It returns false without
        /// aligning when spacing is too small or nodes cannot be placed.
        /// </summary>
        public virtual bool CalculateNodeBoundsInternal(IEnumerable<ISankeyNodeLayoutItem> nodes, DXRectangle controlBounds) {
            bounds = controlBounds;
            CreateLevels(nodes);
            CalculateLayoutProperties();
            if(verticalNodeIndent < 0 || distanceBetweenLevels < 1)
                return false;
            double sizePerWeight = CalculateSizePerWeight();
            if(TryCalculateNodeBounds(sizePerWeight)) {
                if(alignmentCalculator != null)
                    alignmentCalculator.CorrectNodeAlignment(Levels, bounds);
                return true;
            }
            else
                return false;
        }

        SankeyNodeAlignmentCore nodeAlignment = SankeyNodeAlignmentCore.Center;

        public void CalculateNodeBounds(IEnumerable<ISankeyNodeLayoutItem> nodes, DXRectangle controlBounds) {
        }
    }

    public class SankeyCenterAlignmentCalculator : ISankeyAlignmentCalculator {
        /// <summary>
        /// Measures the space left under each column, counting the real gaps between nodes, and
        /// moves the whole column down by half of it. Example: height 500 with 400 used leaves 100,
        /// so each node moves down 50.
        /// </summary>
        public void CorrectNodeAlignment(List<SankeyLayoutLevel> levels, DXRectangle bounds) {
            for(int i = 0; i < levels.Count; i++) {
                int restHeight = bounds.Height;
                for(int j = 0; j < levels[i].Count; j++) {
                    ISankeyNodeLayoutItem buffNode = levels[i][j];
                    ISankeyNodeLayoutItem prevBuffNode = j > 0 ? levels[i][j - 1] : null;
                    if(prevBuffNode != null)
                        restHeight -= buffNode.Bounds.Top - prevBuffNode.Bounds.Bottom;
                    restHeight -= buffNode.Bounds.Height;
                }
                foreach(SankeyNodeLayoutInfo node in levels[i])
                    node.Bounds = new DXRectangle(node.Bounds.Left, node.Bounds.Top + restHeight / 2, node.Bounds.Width, node.Bounds.Height);
            }
        }
    }
}
