/*
 * Border drawn between columns inside a table; apart from identifying itself as
 * Properties.InsideVerticalBorder, it inherits everything from BorderBase.
 */
#region Using Directives
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region InsideVerticalBorder
	[HashtableConverter("BorderBaseExporter")]
	public class InsideVerticalBorder : BorderBase {
		#region Construction
		public InsideVerticalBorder(PieceTable pieceTable, ITableBordersContainerBase container)
			: base(pieceTable, container) {
		}
		public InsideVerticalBorder(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#endregion
		protected override Properties Property { get { return Properties.InsideVerticalBorder; } }
	}
	#endregion
}
