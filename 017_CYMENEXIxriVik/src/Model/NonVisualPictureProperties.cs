/*
 * Holds a picture's locks and its prefer-relative-resize flag, which starts as true, for one piece
 * table. The flag's setter goes through HistoryHelper.SetProperty with a setter lambda and the old
 * and new values. CopyFrom copies the locks and the flag between BeginUpdate and EndUpdate.
 * EndUpdate sits in a finally block, so it runs even when a copy throws.
 */
using System;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region NonVisualPictureProperties
	public class NonVisualPictureProperties : ISupportsCopyFrom<NonVisualPictureProperties>, ICloneable<NonVisualPictureProperties> {
		readonly PictureLocks locks;
		bool preferRelativeResize = true;
		readonly PieceTable pieceTable;
		public NonVisualPictureProperties(PieceTable pieceTable) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.locks = new PictureLocks(new CommonDrawingLocks(pieceTable));
		}
		DocumentModel DocumentModel { get { return pieceTable.DocumentModel; } }
		public PictureLocks Locks { get { return locks; } }
		public bool PreferRelativeResize {
			get { return preferRelativeResize; }
			set { HistoryHelper.SetProperty<bool>(pieceTable, v => preferRelativeResize = v, PreferRelativeResize, value); }
		}
		#region ICloneable<NonVisualPictureProperties> Members
		public NonVisualPictureProperties Clone() {
			// The clone belongs to the same piece table and gets its values through CopyFrom.
			NonVisualPictureProperties result = new NonVisualPictureProperties(pieceTable);
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<NonVisualPictureProperties> Members
		public void CopyFrom(NonVisualPictureProperties value) {
			DocumentModel.BeginUpdate();
			try {
				Locks.CopyFrom(value.Locks);
				PreferRelativeResize = value.PreferRelativeResize;
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		#endregion
	}
	#endregion
}
