/*
 * One laid-out link between two layout nodes. It keeps the raw links behind it, unpacked from an
 * aggregated link, plus its weight. Offsets are written by the nodes' InitLinkCoordinates.
 */
using CYMENEX.Utils;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Sankey.Native {
    public class SankeyLinkLayoutInfo : ISankeyLinkLayoutItem {
        double sourceYOffsetCoordinate;
        double targetYOffsetCoordinate;

        List<object> tags;
        public IEnumerable<ISankeyLink> Links { get; }

        public List<object> Tags {
            get {
                if(tags == null)
                    tags = Links.Select(x => ((NativeLink)x).Tag).ToList();
                return tags;
            }
        }

        public SankeyNodeLayoutInfo Source { get; set; }
        public SankeyNodeLayoutInfo Target { get; set; }

        public double Weight { get;}

        public double SourceYOffsetCoordinate {
            get {
                return sourceYOffsetCoordinate;
            }

            internal set {
                sourceYOffsetCoordinate = value;
            }
        }

        public double TargetYOffsetCoordinate {
            get {
                return targetYOffsetCoordinate;
            }

            internal set {
                targetYOffsetCoordinate = value;
            }
        }

        public double Width {
            // Pixel thickness scaled by the source node. Example: weight 3, source height 100 and
            // total weight 10 give 30.
            get { return Weight * Source.Bounds.Height / Source.TotalWeight; }
        }

        ISankeyNodeLayoutItem ISankeyLinkLayoutItem.Source => Source;

        ISankeyNodeLayoutItem ISankeyLinkLayoutItem.Target => Target;

        double ISankeyLinkLayoutItem.Weight => Weight;

        public SankeyLinkLayoutInfo(SankeyNodeLayoutInfo source, SankeyNodeLayoutInfo target, ISankeyLink link) {
            Source = source;
            Target = target;
            // Aggregated links are flattened to their members, while any other link is kept as a
            // single entry.
            if (link is SankeyAggregatedLink)
                Links = new List<ISankeyLink>(((SankeyAggregatedLink)link).Links);
            else
                Links = new List<ISankeyLink>() { link };
            Weight = link.Weight;
        }
    }
}
