/*
 * Reports a table's property-change revision once per table as positions inside table cells are
 * visited. The index of the last examined table is remembered. Any cell whose table index is at or
 * below it is skipped, which assumes that tables are reached in increasing index order.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Internal {
	#region TableRevisionIterator
	public class TableRevisionIterator : ObjectRevisionIteratorBase, IRevisionIterator {
		/// <summary>
		/// Marks that no table has been examined yet; IsCheckedForward tests for it explicitly.
		/// </summary>
		const int DontCare = -1;
		int lastCheckedTableIndex;
		public TableRevisionIterator(PieceTable pieceTable) : base(pieceTable) {
			this.lastCheckedTableIndex = DontCare;
		}
		public IRevisionInfo GetRevisionInfo(RevisionIteratorPosition position, bool canJoin) {
			if (position.TableCell == null || IsCheckedForward(position.TableCell))
				return null;
			return GetRevisionInfoCore(position.TableCell);
		}
		IRevisionInfo GetRevisionInfoCore(TableCell cell) {
			Table table = cell.Table;
			// This is stored before the revision check, so a table without a revision is not
			// examined again for its remaining cells.
			this.lastCheckedTableIndex = table.Index;
			TablePropertiesChangeRevision revision = table.InnerRevisions?.PropertiesChangeRevision;
			if (revision == null)
				return null;
			return new TablePropertiesChangeRevisionInfo(PieceTable, revision.Author, revision.DateTime, table);
		}
		bool IsCheckedForward(TableCell tableCell) {
			if (lastCheckedTableIndex != DontCare && tableCell.Table.Index <= lastCheckedTableIndex)
				return true;
			return false;
		}
	}
	#endregion
}
