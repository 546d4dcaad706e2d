/*
 * Holds the non-visual properties of a graphic frame, which here are only its locks, built on a
 * CommonDrawingLocks tied to the given piece table. Clone makes a new instance on the same piece
 * table, so the clone has its own lock storage, and then copies the lock values across.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
	public class NonVisualGraphicFrameProperties : ISupportsCopyFrom<NonVisualGraphicFrameProperties>, ICloneable<NonVisualGraphicFrameProperties> {
		readonly PieceTable pieceTable;
		readonly GraphicalObjectFrameLocking locks;
		public NonVisualGraphicFrameProperties(PieceTable pieceTable) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.locks = new GraphicalObjectFrameLocking(new CommonDrawingLocks(pieceTable));
		}
		public GraphicalObjectFrameLocking Locks { get { return this.locks; } } 
		public NonVisualGraphicFrameProperties Clone() {
			NonVisualGraphicFrameProperties result = new NonVisualGraphicFrameProperties(this.pieceTable);
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(NonVisualGraphicFrameProperties value) {
			this.locks.CopyFrom(value.Locks);
		}
	}
}
