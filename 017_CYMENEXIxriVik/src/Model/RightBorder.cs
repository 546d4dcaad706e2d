/*
 * Right edge border; it takes all its logic from BorderBase and supplies only
 * Properties.RightBorder as the property it stands for.
 */
#region Using Directives
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region RightBorder
	[HashtableConverter("BorderBaseExporter")]
	public class RightBorder : BorderBase {
		#region Construction
		public RightBorder(PieceTable pieceTable, ITableBordersContainerBase container)
			: base(pieceTable, container) {
		}
		public RightBorder(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#endregion
		protected override Properties Property { get { return Properties.RightBorder; } }
	}
	#endregion
}
