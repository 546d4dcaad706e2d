/*
 * Non-visual group-shape properties, which consist only of a set of group-shape locks tied to a
 * piece table. Cloning makes a new instance on the same piece table and then copies the locks
 * across through CopyFrom.
 */
#region Using Directives
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
#endregion

namespace CYMENEX.IxriVik.Model {
	public class NonVisualGroupDrawingShapeProperties : ISupportsCopyFrom<NonVisualGroupDrawingShapeProperties>, ICloneable<NonVisualGroupDrawingShapeProperties> {
		readonly PieceTable pieceTable;
		readonly GroupShapeLocks locks;
		public NonVisualGroupDrawingShapeProperties(PieceTable pieceTable) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.locks = new GroupShapeLocks(new CYMENEX.Office.Drawing.CommonDrawingLocks(pieceTable));
		}
		public GroupShapeLocks Locks { get { return locks; } }
		#region ICloneable<NonVisualGroupDrawingShapeProperties> Members
		public NonVisualGroupDrawingShapeProperties Clone() {
			// The clone uses the source's own piece table, not a target one.
			NonVisualGroupDrawingShapeProperties result = new NonVisualGroupDrawingShapeProperties(pieceTable);
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<NonVisualGroupDrawingShapeProperties> Members
		/// <summary>
		/// Only the locks are copied. The value passed in must be non-null, because its Locks
		/// property is read.
		/// </summary>
		public void CopyFrom(NonVisualGroupDrawingShapeProperties value) {
			Locks.CopyFrom(value.Locks);
		}
		#endregion
	}
}
