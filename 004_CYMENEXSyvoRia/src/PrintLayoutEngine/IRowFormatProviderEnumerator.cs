/*
 * Declares an enumerator over format providers that also reports the current column index.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IRowFormatProviderEnumerator : IEnumerator<FormatProvider> {
		int ColumnIndex { get; }
	}
}
