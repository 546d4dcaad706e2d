/*
 * Lets rows be searched by paragraph: the comparer holds a target paragraph index and orders each
 * row against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region RowParagraphComparer
	public class RowParagraphComparer : IComparable<Row> {
		readonly IxriVik.Model.ParagraphIndex index;
		public RowParagraphComparer(IxriVik.Model.ParagraphIndex index) {
            this.index = index;
		}
		public int CompareTo(Row row) {
			// A negative result means the row's paragraph comes before the target, and zero means
			// it is the target.
			return Comparer<IxriVik.Model.ParagraphIndex>.Default.Compare(row.Paragraph.Index, index);
		}
	}
	#endregion
}
