/*
 * Row insert and delete revisions reuse the cell insert and delete revisions and change only the
 * reported revision type. So they keep the inserted-cell and deleted-cell colors.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	#region TableRowInsertRevision
	public class TableRowInsertRevision : TableCellInsertRevision {
		public TableRowInsertRevision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		#region Properties
		public override RevisionType Type { get { return RevisionType.TableRowInsert; } }
		#endregion
	}
	#endregion
	#region TableRowDeleteRevision
	public class TableRowDeleteRevision : TableCellDeleteRevision {
		public TableRowDeleteRevision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		#region Properties
		public override RevisionType Type { get { return RevisionType.TableRowDelete; } }
		#endregion
	}
	#endregion
}
