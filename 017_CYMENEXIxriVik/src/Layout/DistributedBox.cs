/*
 * A stretchable text box whose text is the plain piece-table text between its start and end
 * positions, with a minimum width that callers set.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Internal;

	public class DistributedBox : TextBox, IStretchableBox {
		public override Box CreateBox() {
			return new DistributedBox();
		}
		public int MinWidth { get; set; }
		public override string GetText(PieceTable table) {
			string s = table.GetPlainText2(StartPos, EndPos, false);
			return s;
		}
		/// <summary>
		/// Gives the same text as GetText, because neither adds anything to the range read.
		/// </summary>
		public virtual string GetPlainText(PieceTable pieceTable) {
			return pieceTable.GetPlainText2(StartPos, EndPos, false);
		}
	}
}
