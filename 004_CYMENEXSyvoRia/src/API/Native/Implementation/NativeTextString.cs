/*
 * Holds rich text as one text buffer plus a list of run starts, each pairing a character offset
 * with a font. NativeRichTextString owns both, and its run list is exposed mutable for callers to
 * fill. It rebuilds whole runs on demand by cutting the buffer between consecutive run starts.
 * Equality is structural throughout: it compares offsets, text and fonts, not references.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Spreadsheet;
using CYMENEX.Spreadsheet.Drawings;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region TextRunInfo
	/// <summary>
	/// A run start: Position is the character offset into the text where this font begins.
	/// IsPlainText treats a lone run with a null Font as plain text.
	/// </summary>
	class TextRunInfo : IEquatable<TextRunInfo> {
		#region Properties
		public int Position { get; set; }
		public RichTextRunFont Font { get; set; }
		#endregion
		public TextRunInfo() { }
		public TextRunInfo(int position, RichTextRunFont font) {
			Position = position;
			Font = font;
		}
		#region IEquatable<TextRunInfo> Members
		public bool Equals(TextRunInfo other) {
			if (other == null)
				return false;
			// Equal when the start offsets match and RichTextRunFont.Equals accepts the two fonts.
			return Position == other.Position && RichTextRunFont.Equals(Font, other.Font);
		}
		#endregion
}
    #endregion
    #region TextRunInterval
    class TextRunInterval {
        #region Properties
        public int FirstIndex { get; private set; }
        public int LastIndex { get; private set; }
        #endregion
        /// <summary>
        /// The indexes are fixed at construction; the setters are private.
        /// </summary>
        public TextRunInterval(int firstIndex, int lastIndex) {
            FirstIndex = firstIndex;
            LastIndex = lastIndex;
        }
    }
       #endregion
    #region TextRun
    class NativeRichTextRun : RichTextRun, IEquatable<RichTextRun> {
        #region Properties
        public string Text { get; private set; }
        public RichTextRunFont Font { get; private set; }
        #endregion
        public NativeRichTextRun(string text, RichTextRunFont font) {
            Text = text;
            Font = font;
        }
        #region IEquatable<RichTextRun> Members
        public bool Equals(RichTextRun other) {
            if (other == null)
                return false;
            // The text is compared ordinally with String.Equals, and then the fonts are compared.
            return String.Equals(Text, other.Text) && RichTextRunFont.Equals(Font, other.Font);
        }
        #endregion
    }
    #endregion
    #region NativeRichTextString
    class NativeRichTextString : IEquatable<NativeRichTextString> {
        #region Fields
        readonly System.Text.StringBuilder text = new System.Text.StringBuilder();
        readonly List<TextRunInfo> runs = new List<TextRunInfo>();
        #endregion
        #region Properties
        public System.Text.StringBuilder Text { get { return text; } }
        public IList<TextRunInfo> Runs { get { return runs; } }
        public int Length { get { return text.Length; } }
        public bool IsEmpty { get { return text.Length == 0; } }
        /// <summary>
        /// True for empty text, or for exactly one run whose font is null. Several runs make the
        /// text rich even if every font is null.
        /// </summary>
        public bool IsPlainText { get { return IsEmpty || (runs.Count == 1 && runs[0].Font == null); } }
        #endregion
        public void Clear() {
            text.Clear();
            runs.Clear();
        }
        #region IEquatable<NativeRichTextString> Members
        /// <summary>
        /// Run counts are compared first, then the full text, then the runs pairwise by position
        /// and font.
        /// </summary>
        public bool Equals(NativeRichTextString other) {
            if (other == null)
                return false;
            if (runs.Count != other.runs.Count)
                return false;
            if (!String.Equals(text.ToString(), other.text.ToString()))
                return false;
            for (int i = 0; i < runs.Count; i++) {
                if (!runs[i].Equals(other.runs[i]))
                    return false;
            }
            return true;
        }
        #endregion
        public IEnumerable<RichTextRun> GetTextRunEnumerable() {
            int count = runs.Count;
            for (int i = 0; i < count; i++) {
                TextRunInfo run = runs[i];
                // Each run extends to the next run's start, and the last run to the end of the
                // text. Starts 0 and 5 in a 12-character text give lengths 5 and 7. Starts must
                // rise and lie within the text, or the count goes negative and
                // StringBuilder.ToString throws. Text before the first start is never yielded.
                int cnt = (i < count - 1 ? runs[i + 1].Position : text.Length) - run.Position;
                // The yielded run gets the font passed through RichTextUtils.Clone rather than the
                // stored reference.
                yield return new NativeRichTextRun(text.ToString(run.Position, cnt), RichTextUtils.Clone(run.Font));
            }
        }
    }
    #endregion
}
