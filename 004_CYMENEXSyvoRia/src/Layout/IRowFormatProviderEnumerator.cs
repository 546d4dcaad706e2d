/*
 * Enumerates a row's format providers and exposes the current column index.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Layout {
	public interface IRowFormatProviderEnumerator : IEnumerator<FormatProvider> {
		int ColumnIndex { get; }
	}
}
