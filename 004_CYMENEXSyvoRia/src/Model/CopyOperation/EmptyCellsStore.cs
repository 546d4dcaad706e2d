/*
 * Implements ICellsStore with Begin and End methods that do nothing.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
    public class EmptyCellsStore : ICellsStore {
        public void Begin(Row row) {
        }
        public void End(CellRange range) {
        }
    }
}
