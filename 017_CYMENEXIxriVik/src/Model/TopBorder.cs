/*
 * Top edge border; BorderBase supplies all behaviour, and this class only reports
 * Properties.TopBorder as its property.
 */
#region Using Directives
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region TopBorder
	[HashtableConverter("BorderBaseExporter")]
	public class TopBorder : BorderBase
	{
		#region Construction
		public TopBorder(PieceTable pieceTable, ITableBordersContainerBase container)
			: base(pieceTable, container) {
		}
		public TopBorder(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#endregion
		protected override Properties Property { get { return Properties.TopBorder; } }
	}
	#endregion
}
