/*
 * Tracked paragraph format change read during import and attached to the paragraph at the input
 * position. ShouldCreateRevision skips it when the revision's formatting equals that paragraph's,
 * and CreateRevisionCore otherwise stores it as the paragraph's properties-change revision.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public class ImportParagraphFormatChangeRevisionInfo : ImportParagraphFormatChangeRevisionInfoBase {
		public ImportParagraphFormatChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// The cast holds because CreateRevision below builds a ParagraphPropertiesChangeRevision.
		/// </summary>
		ParagraphPropertiesChangeRevision Revision { get { return (ParagraphPropertiesChangeRevision)base.Revision; } }
		public int ParagraphStyleIndex { get { return Revision.StyleIndex; } set { Revision.StyleIndex = value; } }

		protected override ParagraphPropertiesChangeRevisionBase CreateRevision() {
			// Runs from the base constructor, before this class's constructor body, so it may use
			// only values the base constructors have set.
			return new ParagraphPropertiesChangeRevision(PieceTable, Author, DateTime);
		}

		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			Paragraph paragraph = GetCurrentParagraph(position);
			paragraph.Revisions.PropertiesChangeRevision = Revision;
		}

		protected override bool ShouldCreateRevision(ImportInputPositionBase position) {
			return !Revision.AreFormatEquals(GetCurrentParagraph(position));
		}
	}
}
