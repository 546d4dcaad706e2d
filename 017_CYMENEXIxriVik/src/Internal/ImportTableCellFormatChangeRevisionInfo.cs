/*
 * Tracked table cell format change read during import. TableCellProperties exposes the revision's
 * properties for the reader to fill. The revision is attached to the cell at the input position
 * only when its formatting differs from that cell's.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public class ImportTableCellFormatChangeRevisionInfo : ImportCellRevisionInfo {
		private readonly TableCellPropertiesChangeRevision revision;

		public ImportTableCellFormatChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
			revision = new TableCellPropertiesChangeRevision(pieceTable, Author, DateTime);
		}

		public TableCellProperties TableCellProperties { get { return revision.Properties; } }

		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			TableCell cell = GetCurrentCell(position);
			cell.Revisions.PropertiesChangeRevision = revision;
		}

		protected override bool ShouldCreateRevision(ImportInputPositionBase position) {
			// The same current cell is looked up again in CreateRevisionCore, so the position
			// should not move between the two calls.
			return !revision.AreFormatsEqual(GetCurrentCell(position));
		}
	}
}
