/*
 * Tracked table-level format change, including the style index, read during import. The table is
 * reached through the cell at the input position. When there is no cell or the cell has no table,
 * nothing is attached.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public class ImportTableFormatChangeRevisionInfo : ImportCellRevisionInfo {
		TablePropertiesChangeRevision revision;

		public ImportTableFormatChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
			revision = new TablePropertiesChangeRevision(pieceTable, Author, DateTime);
		}

		public TableProperties TablePropeties { get { return revision.Properties; } }

		public int TableStyleIndex { get { return revision.StyleIndex; } set { revision.StyleIndex = value; } }

		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			// The null-conditional access covers a missing current cell.
			Table table = GetCurrentCell(position)?.Table;
			if(table != null)
				table.Revisions.PropertiesChangeRevision = revision;
		}

		protected override bool ShouldCreateRevision(ImportInputPositionBase position) {
			Table table = GetCurrentCell(position)?.Table;
			// True only when a table exists and its formatting differs from the revision's, so a
			// missing table never produces a revision.
			return table != null && !revision.AreFormatsEqual(table);
		}
	}
}
