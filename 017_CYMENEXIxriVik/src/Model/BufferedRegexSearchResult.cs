/*
 * Pairs a regular expression Match with the document position from which the searched text began.
 * A list type and an int-keyed table type hold such results.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CYMENEX.IxriVik.Model {
    public class BufferedRegexSearchResult {
        readonly Match match;
        readonly DocumentModelPosition offset;
        /// <summary>
        /// Starts at -1 and changes only when a caller sets AbsolutePosition; this class never
        /// computes it.
        /// </summary>
        int absolutePosition = -1;
        internal BufferedRegexSearchResult(Match match, DocumentModelPosition offset) {
            this.match = match;
            this.offset = offset;
        }
        public System.Text.RegularExpressions.Match Match { get { return match; } }
        public DocumentModelPosition Offset { get { return offset; } }
        public int AbsolutePosition { get { return absolutePosition; } set { absolutePosition = value; } }
    }
    public class BufferedRegexSearchResultCollection : System.Collections.Generic.List<BufferedRegexSearchResult> {
    }
    public class BufferedRegexSearchResultTable : System.Collections.Generic.Dictionary<int, BufferedRegexSearchResult> {
    }
}
