/*
 * Tracked property change of a paragraph style read during import, carrying character properties
 * as well as paragraph ones. It is always attached, with no comparison against the style's current
 * formatting, so OwnerParagraphStyle must be set before CreateRevisionCore runs.
 */
using System;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public class ImportParagraphStylePropertiesChangeRevisionInfo : ImportParagraphFormatChangeRevisionInfoBase {
		public ImportParagraphStylePropertiesChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}

		public ParagraphStyle OwnerParagraphStyle { get; set; }
		public CharacterProperties CharacterProperties { get { return Revision.CharacterProperties; } }
		/// <summary>
		/// Hides the base Revision with the paragraph-style type. The cast holds because
		/// CreateRevision builds that type.
		/// </summary>
		ParagraphStylePropertiesChangeRevision Revision { get { return (ParagraphStylePropertiesChangeRevision)base.Revision; } }

		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			OwnerParagraphStyle.Revisions.PropertiesChangeRevision = Revision;
		}

		protected override bool ShouldCreateRevision(ImportInputPositionBase position) {
			return true;
		}

		protected override ParagraphPropertiesChangeRevisionBase CreateRevision() {
			return new ParagraphStylePropertiesChangeRevision(PieceTable, Author, DateTime);
		}
	}
}
