/*
 * Row formatting that hands out an enumerator over the cells' format providers.
 */
namespace CYMENEX.SyvoRia.Layout {
	public interface IRowCellsFormat {
		IRowFormatProviderEnumerator GetFormatProviderEnumerator();
	}
}
