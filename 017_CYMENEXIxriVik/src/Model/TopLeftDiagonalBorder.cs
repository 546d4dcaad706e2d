/*
 * Diagonal border running from the top left corner; the only thing it adds to BorderBase is the
 * property it reports, Properties.TopLeftDiagonalBorder.
 */
#region Using Directives
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region TopLeftDiagonalBorder
	[HashtableConverter("BorderBaseExporter")]
	public class TopLeftDiagonalBorder : BorderBase
	{
		#region Construction
		public TopLeftDiagonalBorder(PieceTable pieceTable, ITableBordersContainerBase container)
			: base(pieceTable, container) {
		}
		public TopLeftDiagonalBorder(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#endregion
		protected override Properties Property { get { return Properties.TopLeftDiagonalBorder; } }
	}
	#endregion
}
