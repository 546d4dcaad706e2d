/*
 * Walks a paragraph's characters using the base iterator's logic, and supplies only the starting
 * position: run index zero, with both remaining arguments zero.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Text;

using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;


namespace CYMENEX.IxriVik.Layout.Engine {
	public class ParagraphCharacterIterator : ParagraphIteratorBase {
		public ParagraphCharacterIterator(Paragraph paragraph, PieceTable table, IVisibleTextFilter visibleTextFilter)
			: base(paragraph, table, visibleTextFilter) {
		}
		/// <summary>
		/// Each call builds a new position object, so callers never share one position instance.
		/// </summary>
		protected internal override FormatterPosition CreatePosition() {
			return new FormatterPosition(RunIndex.Zero, 0, 0);
		}
	}
}
