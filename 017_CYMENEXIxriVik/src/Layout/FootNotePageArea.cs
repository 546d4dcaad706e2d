/*
 * A page area for footnote content that keeps the run index of the footnote's reference. It reads
 * the footnote back by casting its piece table's content type.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Core.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.Internal;

namespace CYMENEX.IxriVik.Layout {
	#region FootNotePageArea
	public class FootNotePageArea : PageArea {
		readonly RunIndex referenceRunIndex;
        public FootNotePageArea(Footnote footNote, Section section, RunIndex referenceRunIndex)
            : base(footNote, section) {
			this.referenceRunIndex = referenceRunIndex;
		}
		public Footnote Note { get { return (Footnote)PieceTable.ContentType; } }
		public RunIndex ReferenceRunIndex { get { return referenceRunIndex; } }
	}
	#endregion
}
