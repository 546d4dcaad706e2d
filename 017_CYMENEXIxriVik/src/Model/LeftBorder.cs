/*
 * Left edge border, a BorderBase whose only specific behaviour is reporting Properties.LeftBorder
 * as its property.
 */
#region Using Directives
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region LeftBorder
	[HashtableConverter("BorderBaseExporter")]
	public class LeftBorder : BorderBase
	{
		#region Construction
		public LeftBorder(PieceTable pieceTable, ITableBordersContainerBase container)
			: base(pieceTable, container) {
		}
		public LeftBorder(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#endregion
		protected override Properties Property { get { return Properties.LeftBorder; } }
	}
	#endregion
}
