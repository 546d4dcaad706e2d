/*
 * Collects the cluster indices of a line as a glyph run followed by trailing spaces, then builds a
 * Range of two ClusterListSegments over a cluster span. A value of -1 marks an unset index.
 */
namespace CYMENEX.Drawing.Internal.Fonts {
    class RangeBuilder {
        int startRange = -1;
        int endRange = -1;
        int endTrailingSpaces = -1;
        public bool Empty { get { return startRange == -1; } }
        bool HasTrailingSpaces { get { return endTrailingSpaces != -1; } }

        public void AppendGlyph(int index) {
            if(Empty)
                startRange = index;
            // A glyph after spaces folds those spaces into the glyph run, so only spaces after the
            // last glyph count as trailing.
            endTrailingSpaces = -1;
            endRange = index;
        }
        public void AppendSpace(int index) {
            if(Empty)
                startRange = index;
            endTrailingSpaces = index;
        }
        public Range GetRange(System.Span<DXCluster> clusters, bool endsWithSoftHyphen = false) {
            if(Empty)
                return new Range(ClusterListSegment.EmptyView, ClusterListSegment.EmptyView, false);
            // Only spaces were appended here, so the glyph segment is empty and every space goes
            // to the trailing segment.
            if(endRange < 0)
                return new Range(ClusterListSegment.EmptyView, HasTrailingSpaces ? new ClusterListSegment(clusters, startRange, endTrailingSpaces + 1) : ClusterListSegment.EmptyView, endsWithSoftHyphen);
            // Segment ends are passed as last index plus one. Leading spaces before the first
            // glyph stay in the glyph segment, because startRange is set by whichever index came
            // first.
            return new Range(new ClusterListSegment(clusters, startRange, endRange + 1), HasTrailingSpaces ? new ClusterListSegment(clusters, endRange + 1, endTrailingSpaces + 1) : ClusterListSegment.EmptyView, endsWithSoftHyphen);
        }

    }
}
