/*
 * Collects the formatting of a character style's tracked property change during import and
 * attaches the change to that style. The revision is built in the constructor, so
 * CharacterFormatting can be filled before CreateRevisionCore runs.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public class ImportCharacterStyleRunFormatChangeRevisionInfo : ImportRunRevisionInfo {
		private readonly CharacterStylePropertiesChangeRevision revision;

		public ImportCharacterStyleRunFormatChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
			revision = new CharacterStylePropertiesChangeRevision(PieceTable, Author, DateTime);
		}

		public CharacterStyle OwnerCharacterStyle { get; set; }
		public CharacterProperties CharacterFormatting { get { return revision.Properties; } }

		/// <summary>
		/// OwnerCharacterStyle must be set before this runs. The position argument is not used.
		/// </summary>
		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			OwnerCharacterStyle.Revisions.PropertiesChangeRevision = revision;
		}
	}
}
