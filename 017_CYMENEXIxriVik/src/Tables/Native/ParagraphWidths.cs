/*
 * Holds five width measurements of a paragraph, set once through the constructor, since every
 * setter is private.
 */
namespace CYMENEX.IxriVik.Tables.Native {
	internal struct ParagraphWidths {
		/// <summary>
		/// Positional arguments follow the order min, max, line, word, floating width.
		/// </summary>
		public ParagraphWidths(int minWidth, int maxWidth, int lineWidth, int wordWidth, int maxFloatingObjectWidth) {
			this.MinWidth = minWidth;
			this.MaxWidth = maxWidth;
			this.LineWidth = lineWidth;
			this.WordWidth = wordWidth;
			this.MaxFloatingObjectWidth = maxFloatingObjectWidth;
		}
		public int MaxWidth { get; private set; }
		public int MinWidth { get; private set; }
		public int WordWidth { get; private set; }
		public int LineWidth { get; private set; }
		public int MaxFloatingObjectWidth { get; private set; }
	}
}
