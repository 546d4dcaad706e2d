/*
 * Holds one heatmap input value with its X and Y arguments and an optional tag, used by color
 * providers and when filling the matrix.
 */
namespace CYMENEX.Charts.Heatmap.Native {
    public class HeatmapItem {
        public object XArgument { get; }
        public object YArgument { get; }
        public object Value { get; }
        public object Tag { get; }
        public HeatmapItem(object xArgument, object yArgument, object value, object tag) {
            XArgument = xArgument;
            YArgument = yArgument;
            Value = value;
            Tag = tag;
        }
    }
}
