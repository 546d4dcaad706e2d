/*
 * Declares a row's cell formats as a source of a format provider enumerator.
 */
using CYMENEX.SyvoRia.Model;


namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IRowCellsFormat {
		IRowFormatProviderEnumerator GetFormatProviderEnumerator();
	}
}
