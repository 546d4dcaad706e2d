/*
 * Orders tables by the column of the top-left cell of their whole range, ascending.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class TableLeftPositionComparer : IComparer<ITableBase> {
		public int Compare(ITableBase x, ITableBase y) {
			return Comparer<int>.Default.Compare(x.WholeRange.TopLeft.Column, y.WholeRange.TopLeft.Column);
		}
	}
}
