/*
 * Enumerates row cell formats and exposes the current row index.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Layout {
	public interface IRowCellsFormatEnumerator : IEnumerator<IRowCellsFormat> {
		int RowIndex { get; }
	}
}
