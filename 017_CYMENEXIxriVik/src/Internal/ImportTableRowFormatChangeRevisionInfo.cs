/*
 * Tracked table row format change read during import. TableRowProperties exposes the revision's
 * properties for the reader to fill. The revision is attached to the row at the input position
 * only when its formatting differs from that row's.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public class ImportTableRowFormatChangeRevisionInfo : ImportTableRowRevisionInfo {
		TableRowPropertiesChangeRevision revision;

		public ImportTableRowFormatChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
			revision = new TableRowPropertiesChangeRevision(pieceTable, Author, DateTime);
		}

		public TableRowProperties TableRowProperties { get { return revision.Properties; } }

		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			TableRow row = GetCurrentTableRow(position);
			row.Revisions.PropertiesChangeRevision = revision;
		}

		protected override bool ShouldCreateRevision(ImportInputPositionBase position) {
			// The same current row is looked up again in CreateRevisionCore, so the position
			// should not move between the two calls.
			return !revision.AreFormatsEqual(GetCurrentTableRow(position));
		}
	}
}
