/*
 * Holds a connector's locks and its start and end connection points, where each Connection pairs
 * an id with an index. Start and End are written through HistoryHelper.SetProperty with the owning
 * piece table. Copying wraps the lock copy and both assignments in one document update.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model {
	#region NonVisualConnectorProperties
	public class NonVisualConnectorProperties : ISupportsCopyFrom<NonVisualConnectorProperties>, ICloneable<NonVisualConnectorProperties> {
		readonly ConnectionShapeLocks locks;
		readonly PieceTable pieceTable;
		Connection start;
		Connection end;
		public NonVisualConnectorProperties(PieceTable pieceTable) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			CommonDrawingLocks commonLocks = new CommonDrawingLocks(pieceTable);
			this.locks = new ConnectionShapeLocks(commonLocks);
		}
		DocumentModel DocumentModel { get { return this.pieceTable.DocumentModel; } }
		public ConnectionShapeLocks Locks { get { return this.locks; } }
		/// <summary>
		/// The setter hands the piece table, a field writer, the current value and the new value to
		/// HistoryHelper.SetProperty instead of assigning the field itself.
		/// </summary>
		public Connection Start {
			get { return this.start; }
			set { HistoryHelper.SetProperty<Connection>(this.pieceTable, v => this.start = v, this.Start, value); }
		}
		public Connection End {
			get { return this.end; }
			set { HistoryHelper.SetProperty<Connection>(this.pieceTable, v => this.end = v, this.End, value); }
		}
		public NonVisualConnectorProperties Clone() {
			NonVisualConnectorProperties result = new NonVisualConnectorProperties(this.pieceTable);
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(NonVisualConnectorProperties value) {
			// The finally block keeps BeginUpdate and EndUpdate paired even if copying the locks
			// or a connection throws.
			DocumentModel.BeginUpdate();
			try {
				this.Locks.CopyFrom(value.Locks);
				this.Start = value.Start;
				this.End = value.End;
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
	}
	#endregion
	#region Connection
	/// <summary>
	/// Empty is the default value, with Id and Idx 0 and isInitialized false, so it is not valid.
	/// Setting Id or Idx on such a value leaves isInitialized false, so it stays invalid.
	/// </summary>
	public struct Connection : IEquatable<Connection> {
		public const int InvalidId = -1;
		public const int InvalidIdx = -1;
		public static readonly Connection Empty = new Connection();
		int id;
		int idx;
		readonly bool isInitialized;
		public Connection(int id, int idx) {
			this.id = id;
			this.idx = idx;
			this.isInitialized = true;
		}
		public int Id {
			get { return this.id; }
			set { this.id = value; }
		}
		public int Idx {
			get { return this.idx; }
			set { this.idx = value; }
		}
		/// <summary>
		/// Requires that the two-argument constructor ran and that both parts are at least 0: new
		/// Connection(0, 0) is valid, while new Connection(-1, 3) is not.
		/// </summary>
		public bool IsValid { get { return isInitialized && Id > InvalidId && Idx > InvalidIdx; } }
		public override int GetHashCode() {
			return HashCodeHelper.Calculate(Id, Idx);
		}
		public override bool Equals(object obj) {
			if (!(obj is Connection))
				return false;
			return Equals((Connection)obj);
		}
		/// <summary>
		/// isInitialized takes part here, so new Connection(0, 0) differs from Empty although both
		/// hold 0 and 0. The hash uses only Id and Idx, so those two values share a hash.
		/// </summary>
		public bool Equals(Connection connection) {
			return (Id == connection.Id && Idx == connection.Idx && isInitialized == connection.isInitialized);
		}
		public static bool operator ==(Connection connector1, Connection connector2) {
			return connector1.Equals(connector2);
		}
		public static bool operator !=(Connection connector1, Connection connector2) {
			return !connector1.Equals(connector2);
		}
	}
	#endregion
}
