/*
 * Border drawn between rows inside a table; all behaviour comes from BorderBase, and only the
 * reported property, Properties.InsideHorizontalBorder, is specific to it.
 */
#region Using Directives
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region InsideHorizontalBorder
	[HashtableConverter("BorderBaseExporter")]
	public class InsideHorizontalBorder : BorderBase {
		#region Construction
		public InsideHorizontalBorder(PieceTable pieceTable, ITableBordersContainerBase container)
			: base(pieceTable, container) {
		}
		/// <summary>
		/// Passes no container to the base constructor.
		/// </summary>
		public InsideHorizontalBorder(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#endregion
		protected override Properties Property { get { return Properties.InsideHorizontalBorder; } }
	}
	#endregion
}
