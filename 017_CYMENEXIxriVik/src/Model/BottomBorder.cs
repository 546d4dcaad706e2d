/*
 * Bottom border of a table borders container; it differs from the other BorderBase subclasses only
 * by reporting Properties.BottomBorder as the property it represents.
 */
#region Using Directives
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region BottomBorder
	[HashtableConverter("BorderBaseExporter")]
	public class BottomBorder : BorderBase {
		#region Construction
		public BottomBorder(PieceTable pieceTable, ITableBordersContainerBase container)
			: base(pieceTable, container) {
		}
		public BottomBorder(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#endregion
		protected override Properties Property { get { return Properties.BottomBorder; } }
	}
	#endregion
}
