/*
 * Merges raw links that share a source and target into one aggregated link whose weight is the sum
 * of its members. It also defines the per-node layout record that holds a node's links, level,
 * bounds and vertical link offsets. GetLinks groups links in a dictionary keyed by the endpoint
 * pair, then has each group compute its total through SumCalculator. Layout nodes add up incoming
 * and outgoing weights as links are attached, and their pixel height decides where each link
 * starts and ends along the node's edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Sankey.Native{
    public class SankeyDataAggregator {
        /// <summary>
        /// Keyed by the (Source, Target) pair with Tuple's item-by-item equality, so A→B and B→A
        /// stay in separate groups.
        /// </summary>
        readonly Dictionary<Tuple<object, object>, ISankeyLink> links;
        readonly SumCalculator calculator;
        public SankeyDataAggregator() {
            this.links = new Dictionary<Tuple<object, object>, ISankeyLink>();
            this.calculator = new SumCalculator();
        }
        /// <summary>
        /// Builds the groups only on the first call after construction or Reset. Later calls return
        /// the cached groups and ignore platformLinks, so Reset must come before supplying new
        /// data. A null input yields an empty collection.
        /// </summary>
        public ICollection<ISankeyLink> GetLinks(IEnumerable<ISankeyLink> platformLinks) {
            if(links.Count == 0 && platformLinks != null) {
                foreach(ISankeyLink platformLink in platformLinks) {
                    ISankeyLink link;
                    Tuple<object, object> key = new Tuple<object, object>(platformLink.Source, platformLink.Target);
                    // The first link with a given pair creates its group, and later ones join it.
                    // Example: A→B weight 2 and A→B weight 3 end up in one A→B group.
                    if(!links.TryGetValue(key, out link)) {
                        link = new SankeyAggregatedLink(platformLink.Source, platformLink.Target);
                        links.Add(key, link);
                    }
                    ((SankeyAggregatedLink)link).AddLink(platformLink);
                }
                // Totals are computed once all links are in, so the example group ends with weight
                // 5.
                foreach(SankeyAggregatedLink aggregatedLink in links.Values)
                    aggregatedLink.EndUpdate(calculator);
            }
            return links.Values;
        }
        public void Reset() {
            links.Clear();
        }
        public class SumCalculator {
            /// <summary>
            /// Sums Weight over the list; an empty list gives 0.
            /// </summary>
            public double Calculate(List<ISankeyLink> links) {
                double res = 0;
                foreach(ISankeyLink link in links)
                    res += link.Weight;
                return res;
            }
        }
    }

    /// <summary>
    /// Group of raw links sharing one source and target. Its interface Weight reads the total
    /// stored by EndUpdate and stays 0 until EndUpdate runs.
    /// </summary>
    public class SankeyAggregatedLink : ISankeyLink, IEqualityComparer<Tuple<object, object>> {
        public object Source { get; }
        public object Target { get; }
        public IEnumerable<ISankeyLink> Links { get => links; }

        readonly List<ISankeyLink> links = new List<ISankeyLink>();
        double totalWeight = 0;
        public SankeyAggregatedLink(object source, object target) {
            this.Source = source ;
            this.Target = target;
        }
        object ISankeyLink.Source => Source;
        object ISankeyLink.Target => Target;
        double ISankeyLink.Weight => totalWeight;

        /// <summary>
        /// Null-aware comparison: a null item matches only null, otherwise the item from x decides
        /// through its own Equals.
        /// </summary>
        bool IEqualityComparer<Tuple<object, object>>.Equals(Tuple<object, object> x, Tuple<object, object> y) {
            bool ft = x.Item1 != null ? x.Item1.Equals(y.Item1) : y.Item1 == null;
            bool sec = x.Item2 != null ? x.Item2.Equals(y.Item2) : y.Item2 == null;
            return ft && sec;
        }
        int IEqualityComparer<Tuple<object, object>>.GetHashCode(Tuple<object, object> obj) {
            return HashCodeHelper.CalculateGeneric(
                obj.Item1,
                obj.Item2
                );
        }
        public void AddLink(ISankeyLink link) {
            links.Add(link);
        }
        public void EndUpdate(SankeyDataAggregator.SumCalculator calculator) {
            totalWeight = calculator.Calculate(links);
        }
    }

    /// <summary>
    /// Layout node: LevelIndex is its column (-1 until assigned). TargetLinks are outgoing links
    /// and SourceLinks incoming ones, and each added link's weight accumulates into TargetWeight or
    /// SourceWeight.
    /// </summary>
    public class SankeyNodeLayoutInfo : ISankeyNodeLayoutItem {
        private readonly object tag;
        List<SankeyLinkLayoutInfo> targetLinks;
        List<SankeyLinkLayoutInfo> sourceLinks;

        public List<SankeyLinkLayoutInfo> TargetLinks {
            get {
                return targetLinks;
            }

            set {
                targetLinks = value;
            }
        }

        public List<SankeyLinkLayoutInfo> SourceLinks {
            get {
                return sourceLinks;
            }

            set {
                sourceLinks = value;
            }
        }

        public int Index { get; }

        public int LevelIndex { get; internal set; }

        public double TargetWeight { get; private set; }

        public double SourceWeight { get; private set; }

        /// <summary>
        /// Height follows the larger side, so a node receiving 10 and sending 6 is sized for 10 and
        /// its outgoing links fill only part of it.
        /// </summary>
        public double TotalWeight {
            get { return Math.Max(SourceWeight, TargetWeight); }
        }

        public DXRectangle Bounds { get; internal set; }

        public bool IsLast {
            get { return TargetLinks == null || TargetLinks.Count == 0; }
        }

        public object Tag {
            get { return tag; }
        }
        int ISankeyNodeLayoutItem.LevelIndex {
            get {
                return LevelIndex;
            }
            set {
                LevelIndex = value;
            }
        }
        DXRectangle ISankeyNodeLayoutItem.Bounds {
            get {
                return Bounds;
            }
            set {
                Bounds = value;
            }
        }
        double ISankeyNodeLayoutItem.TargetWeight => TargetWeight;
        double ISankeyNodeLayoutItem.SourceWeight => SourceWeight;
        double ISankeyNodeLayoutItem.TotalWeight => TotalWeight;
        object ISankeyNodeLayoutItem.Tag => Tag;
        /// <summary>
        /// Builds a new read-only copy on each access, or returns null if no outgoing link was ever
        /// added; layout code treats null like empty.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<ISankeyLinkLayoutItem> ISankeyNodeLayoutItem.OutputLinks => targetLinks == null ? null : targetLinks.ConvertAll<ISankeyLinkLayoutItem>(link => link).AsReadOnly();

        System.Collections.ObjectModel.ReadOnlyCollection<ISankeyLinkLayoutItem> ISankeyNodeLayoutItem.InputLinks => sourceLinks == null ? null : sourceLinks.ConvertAll<ISankeyLinkLayoutItem>(link => link).AsReadOnly();

        public SankeyNodeLayoutInfo(int index, object tag) {
            this.tag = tag;
            this.Index = index;
            this.TargetWeight = 0;
            this.SourceWeight = 0;
            this.LevelIndex = -1;
        }

        /// <summary>
        /// Walks incoming links upward and returns true when targetNode, matched by Index, is this
        /// node or any of its ancestors.
        /// </summary>
        internal bool TryFindParent(SankeyNodeLayoutInfo targetNode) {
            if(Index == targetNode.Index)
                return true;
            if(sourceLinks != null) {
                foreach(var source in sourceLinks)
                    if(source.Source.TryFindParent(targetNode))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Pushes column numbers downstream and keeps the larger value, so a node reachable by
        /// several paths lands after its longest path. Example: A→B, A→C, B→C gives C level 1 from
        /// A, then level 2 through B.
        /// </summary>
        internal void SpreadLevelIndexToChildren(int startingIndex) {
            this.LevelIndex = Math.Max(LevelIndex, startingIndex);
            if (targetLinks != null) {
                foreach(SankeyLinkLayoutInfo link in targetLinks)
                    link.Target.SpreadLevelIndexToChildren(LevelIndex + 1);
            }
        }

        /// <summary>
        /// The list is created on first use, and TargetWeight grows by each link's weight.
        /// </summary>
        internal void AddTargetLink(SankeyLinkLayoutInfo link) {
            if(targetLinks == null)
                targetLinks = new List<SankeyLinkLayoutInfo>();
            targetLinks.Add(link);
            TargetWeight += link.Weight;
        }

        internal void AddSourceLink(SankeyLinkLayoutInfo link) {
            if(sourceLinks == null)
                sourceLinks = new List<SankeyLinkLayoutInfo>();
            sourceLinks.Add(link);
            SourceWeight += link.Weight;
        }

        /// <summary>
        /// Subtracts the weight so SourceWeight matches the remaining incoming links.
        /// </summary>
        internal void RemoveSourceLink(SankeyLinkLayoutInfo buffLink) {
            SourceWeight -= buffLink.Weight;
            SourceLinks.Remove(buffLink);
        }

        /// <summary>
        /// Stacks links along the node's height in list order, turning weight into pixels with k.
        /// Example: Height 100 and TotalWeight 10 give k = 10, so incoming links of weight 3 and 7
        /// get offsets 0 and 30; outgoing links are stacked the same way on their own.
        /// </summary>
        internal void InitLinkCoordinates() {
            double k = Bounds.Height / (double)TotalWeight;
            double buff = 0;
            if (sourceLinks != null)
                for(int i = 0; i < sourceLinks.Count; i++) {
                    sourceLinks[i].TargetYOffsetCoordinate = buff * k;
                    buff += sourceLinks[i].Weight;
                }
            buff = 0;
            if (targetLinks != null)
                for(int i = 0; i < targetLinks.Count; i++) {
                    targetLinks[i].SourceYOffsetCoordinate = buff * k;
                    buff += targetLinks[i].Weight;
                }
        }
        /// <summary>
        /// Orders outgoing links by the vertical midpoint of their other end and incoming links
        /// likewise, so links leave and arrive in matching order. Offsets are then recomputed for
        /// that order.
        /// </summary>
        internal void SortTargetAndSourceLinks() {
            if(TargetLinks != null)
                TargetLinks.Sort((SankeyLinkLayoutInfo link1, SankeyLinkLayoutInfo link2) => (link1.Target.Bounds.Top + link1.TargetYOffsetCoordinate + link1.Width / 2).CompareTo(link2.Target.Bounds.Top + link2.TargetYOffsetCoordinate + link2.Width / 2));
            if(SourceLinks != null)
                SourceLinks.Sort((SankeyLinkLayoutInfo link1, SankeyLinkLayoutInfo link2) => (link1.Source.Bounds.Top + link1.SourceYOffsetCoordinate + link1.Width / 2).CompareTo(link2.Source.Bounds.Top + link2.SourceYOffsetCoordinate + link2.Width / 2));

            InitLinkCoordinates();
        }
        /// <summary>
        /// Same ordering, but offsets are recomputed and neighbours re-sorted only if the order
        /// changed. Neighbours use the non-recursive sort, so the ripple stops one step away.
        /// </summary>
        internal void SortTargetAndSourceLinksRecursive() {
            if (TargetLinks != null) {
                List<SankeyLinkLayoutInfo> listBofore = new List<SankeyLinkLayoutInfo>(TargetLinks);
                TargetLinks.Sort((SankeyLinkLayoutInfo link1, SankeyLinkLayoutInfo link2) => (link1.Target.Bounds.Top + link1.TargetYOffsetCoordinate + link1.Width / 2).CompareTo(link2.Target.Bounds.Top + link2.TargetYOffsetCoordinate + link2.Width / 2));
                if (!listBofore.SequenceEqual(TargetLinks)) {
                    InitLinkCoordinates();
                    foreach (SankeyLinkLayoutInfo link in TargetLinks)
                        link.Target.SortTargetAndSourceLinks();
                }
            }
            if (SourceLinks != null) {
                List<SankeyLinkLayoutInfo> listBofore = new List<SankeyLinkLayoutInfo>(SourceLinks);
                SourceLinks.Sort((SankeyLinkLayoutInfo link1, SankeyLinkLayoutInfo link2) => (link1.Source.Bounds.Top + link1.SourceYOffsetCoordinate + link1.Width / 2).CompareTo(link2.Source.Bounds.Top + link2.SourceYOffsetCoordinate + link2.Width / 2));
                if (!listBofore.SequenceEqual(SourceLinks)) {
                    InitLinkCoordinates();
                    foreach (SankeyLinkLayoutInfo link in SourceLinks)
                        link.Source.SortTargetAndSourceLinks();
                }
            }
        }
    }
}
