/*
 * Builds default tooltip text pairs: a caption from node tags and a value from the weight. A node
 * shows its own tag and total weight. A link shows "source → target" and its own weight.
 */
using System;

namespace CYMENEX.Charts.Sankey.Native {
    public static class SankeyDefaultTextConstructor {
        public static Tuple<string, string> GetToolTipText(SankeyNodeLayoutInfo info) {
            string value1 = info.Tag.ToString();
            string value2 = info.TotalWeight.ToString();

            return new Tuple<string, string>(value1, value2);
        }
        public static Tuple<string, string> GetToolTipText(SankeyLinkLayoutInfo info) {
            string value1 = info.Source.Tag.ToString() + " → " + info.Target.Tag.ToString();
            string value2 = info.Weight.ToString();

            return new Tuple<string, string>(value1, value2);
        }
    }
}
