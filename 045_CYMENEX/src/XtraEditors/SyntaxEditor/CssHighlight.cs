/*
 * Data types for CSS highlighting that build on the general highlighter types. A capture and a
 * task input each carry a CssParseState. An element carries a CSS element type. A result holds the
 * element tree's root, the current element, class elements keyed by integer, and the parse state
 * that was reached.
 */
using System.Collections.Generic;

namespace CYMENEX.XtraEditors.SyntaxEditor {
    public class CssCapture : Capture {
        public CssCapture(int line, int lineLength, int index, int length) : base(line, lineLength, index, length) {
            State = CssParseState.None;
        }
        public CssParseState State { get; set; }
    }
    public class CssHighlightTaskInput : HighlightTaskInput {
        public CssHighlightTaskInput(string inputText) : base(inputText) { }
        public CssParseState ForcedState { get; set; }
    }
    public class CssHighlightElement : HighlightElement {
        public CssHighlightElementType Type { get; set; }
        public CssHighlightElement() {
        }
    }
    public class CssHighlightResult : HighlightResult {
        public CssHighlightElement Root { get; set; }
        public CssHighlightElement Current { get; set; }
        public Dictionary<int, CssHighlightElement> Classes { get; set; }
        public CssParseState ActualState { get; set; }
    }
}
