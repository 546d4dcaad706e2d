/*
 * Tracked section format change read during import, exposing the revision's section settings for
 * the reader to fill. The target section is chosen by isLastSection. ShouldCreateRevision compares
 * the revision with that section, and CreateRevisionCore attaches the revision as the section's
 * properties-change revision. Neither method uses the position argument.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public class ImportSectionFormatChangeRevisionInfo : ImportParagraphRevisionInfo {
		readonly SectionPropertiesChangeRevision revision;
		/// <summary>
		/// Chooses the section the change belongs to; it is fixed at construction.
		/// </summary>
		readonly bool isLastSection;

		public ImportSectionFormatChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, bool isLastSection)
			: base(pieceTable, author, dateTime) {
			revision = new SectionPropertiesChangeRevision(pieceTable, Author, DateTime);
			this.isLastSection = isLastSection;
		}

		public SectionColumns Columns { get { return revision.Columns; } }
		public SectionMargins Margins { get { return revision.Margins; } }
		public SectionPage Page { get { return revision.Page; } }
		public SectionGeneralSettings GeneralSettings { get { return revision.GeneralSettings; } }
		public SectionPageNumbering PageNumbering { get { return revision.PageNumbering; } }
		public SectionLineNumbering LineNumbering { get { return revision.LineNumbering; } }
		public SectionNoteSettings FootNote { get { return revision.FootNote; } }
		public SectionNoteSettings EndNote { get { return revision.EndNote; } }

		protected override bool ShouldCreateRevision(ImportInputPositionBase position) {
			return !revision.AreFormatsEqual(GetCurrentSection());
		}

		/// <summary>
		/// When not the last section, the target is the second-to-last section, or the first when
		/// only one exists.
		/// </summary>
		Section GetCurrentSection() {
			if(isLastSection)
				return DocumentModel.Sections.Last;
			int count = DocumentModel.Sections.Count;
			// With 3 sections the index is 3 - 2 = 1, the second section. With 1 section the first
			// section is used.
			return count == 1 ? DocumentModel.Sections.First : DocumentModel.Sections[new SectionIndex(count - 2)];
		}

		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			Section section = GetCurrentSection();
			section.Revisions.PropertiesChangeRevision = revision;
		}
	}
}
