/*
 * Declares an enumerator over row cell formats that also reports the current row index.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IRowCellsFormatEnumerator : IEnumerator<IRowCellsFormat> {
		int RowIndex { get; }
	}
}
