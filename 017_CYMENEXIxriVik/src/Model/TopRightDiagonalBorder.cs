/*
 * Diagonal border running from the top right corner; it inherits everything from BorderBase and
 * only identifies itself through Properties.TopRightDiagonalBorder.
 */
#region Using Directives
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region TopRightDiagonalBorder
	[HashtableConverter("BorderBaseExporter")]
	public class TopRightDiagonalBorder : BorderBase {
		#region Construction
		public TopRightDiagonalBorder(PieceTable pieceTable, ITableBordersContainerBase container)
			: base(pieceTable, container) {
		}
		public TopRightDiagonalBorder(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#endregion
		protected override Properties Property { get { return Properties.TopRightDiagonalBorder; } }
	}
	#endregion
}
