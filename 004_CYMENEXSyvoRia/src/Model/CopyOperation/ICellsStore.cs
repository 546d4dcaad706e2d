/*
 * Contract with two calls, Begin with a Row and End with a CellRange.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface ICellsStore {
		void Begin(Row row);
		void End(CellRange range);
	}
}
