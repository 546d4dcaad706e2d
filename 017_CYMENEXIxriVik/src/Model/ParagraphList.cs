/*
 * A list of Paragraph items indexed by ParagraphIndex, adding nothing to its generic base.
 */
namespace CYMENEX.IxriVik.Model {
	public class ParagraphList : CYMENEX.Office.Utils.List<Paragraph, ParagraphIndex> {
		public ParagraphList()
			: base() {
		}
	}
}
