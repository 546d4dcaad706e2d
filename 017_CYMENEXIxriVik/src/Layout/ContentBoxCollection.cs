/*
 * Presents a row's content as one indexed sequence: its numbering-list box first, then its
 * ordinary boxes.
 */
using System.Diagnostics;
namespace CYMENEX.IxriVik.Layout {
	public class ContentBoxCollection {
		readonly Row row;
		#region Fields
		#region Indexer
		public Box this[int index] {
			get {
				// Index 0 maps to the numbering box and every other index shifts down by one; with
				// three boxes, index 1 gives Boxes[0] and index 3 gives Boxes[2].
				return index == 0 ? row.NumberingListBox : row.Boxes[index - 1];
			}
		}
		#endregion
		#endregion
		#region Properties
		/// <summary>
		/// One more than the row's box count, to include the numbering box.
		/// </summary>
		public int Count { get { return row.Boxes.Count + 1; } }
		public Box First { get { return row.NumberingListBox; } }
		public Box Last { get { return row.Boxes.Last; } }
		#endregion
		public ContentBoxCollection(Row row){
			Debug.Assert(row.NumberingListBox != null);
			Debug.Assert(row.Boxes.Count > 0);
			this.row = row;
		}
	}
}
