/*
 * Holds four integer byte offsets, a start and an end each for the HTML and for its fragment.
 */
namespace CYMENEX.SyvoRia.Export {
    public struct CFHtmlOffsets {
        public int StartHtmlByteOffset { get; set; }
        public int EndHTMLByteOffset { get; set; }
        public int StartFragmentByteOffset { get; set; }
        public int EndFragmentByteOffset { get; set; }
    }
}
