/*
 * Immutable link between two node objects, carrying a weight and a tag that later shows up in the
 * layout link's Tags.
 */
using CYMENEX.Charts.Native;

namespace CYMENEX.Charts.Sankey.Native {
    public class NativeLink : ISankeyLink {
        private readonly object source;
        private readonly object target;
        private readonly object tag;

        public object Source => source;
        public object Target => target;
        public double Weight => weight;

        public object Tag => tag;
        /// <summary>
        /// Stays 1 when the three-argument constructor is used, so unweighted links each count as
        /// one unit.
        /// </summary>
        readonly double weight = 1;

        public NativeLink(object source, object target, object tag) {
            this.source = source;
            this.target = target;
            this.tag = tag;
        }
        public NativeLink(object source, object target, double weight, object tag) : this(source, target, tag) {
            this.weight = weight;
        }
    }
}
