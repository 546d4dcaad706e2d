/*
 * Reports a section's property-change revision at most once per section, and only for the main
 * piece table. The iterator remembers the last run of the most recently examined section's final
 * paragraph. Any position at or before that run is treated as already handled, so each section's
 * revision is produced on the first position reached inside it.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Internal {
	#region SectionPropertiesChangeRevisionIterator
	public class SectionPropertiesChangeRevisionIterator : ObjectRevisionIteratorBase, IRevisionIterator {
		RunIndex lastCheckedRunIndex;
		public SectionPropertiesChangeRevisionIterator(PieceTable pieceTable) : base(pieceTable) {
			this.lastCheckedRunIndex = RunIndex.DontCare;
		}
		public IRevisionInfo GetRevisionInfo(RevisionIteratorPosition position, bool canJoin) {
			if (!PieceTable.IsMain)
				return null;
			RunIndex currentParagraphLastRunIndex = position.RunIndex;
			// Positions up to the remembered run belong to a section already examined, so they
			// yield nothing.
			if (currentParagraphLastRunIndex <= lastCheckedRunIndex)
				return null;
			SectionIndex index = PieceTable.LookupSectionIndexByParagraphIndex(position.ParagraphIndex);
			Section section = PieceTable.DocumentModel.Sections[index];
			// The bound is recorded before the revision check, so a section with no revision is
			// also skipped for the rest of its positions.
			this.lastCheckedRunIndex = PieceTable.Paragraphs[section.LastParagraphIndex].GetLastRunIndex();
			SectionPropertiesChangeRevision revision = section.InnerRevisions?.PropertiesChangeRevision;
			if (revision == null)
				return null;
			return new SectionPropertiesChangeRevisionInfo(PieceTable, revision.Author, revision.DateTime, section);
		}
	}
	#endregion
}
