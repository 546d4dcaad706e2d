/*
 * Declares indexed get and set of cell styles, plus an apply flag for each index.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface ICellStylePropertyChanger {
		CellStyleBase GetCellStyle(int elementIndex);
		void SetCellStyle(int elementIndex, CellStyleBase value);
		bool GetApplyCellStyle(int elementIndex);
	}
}
