/*
 * Swaps a proxy in for a row's cells between Begin and End, then puts the original collection back
 * and clears from it each column index gathered in a list shared with the proxy. Begin must come
 * before End, since End uses the row and the collection that Begin saves.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
    using System.Collections.Generic;

    public class DeletedCellsInSourceRowStore : ICellsStore {
        readonly CellCollectionProxyThatStoreRemovedItems proxy;
        readonly List<int> cellColumnIndexesToDelete;
        ICellCollection originalCollection;
        Row sourceRow;
        public DeletedCellsInSourceRowStore(bool isHistoryEnabled) {
            this.cellColumnIndexesToDelete = new List<int>();
            this.proxy = new CellCollectionProxyThatStoreRemovedItems(cellColumnIndexesToDelete, isHistoryEnabled);
        }
        #region ICellsStore implementation
        public void Begin(Row row) {
            this.sourceRow = row;
            CompositeCellCollection sourceCellCollection = sourceRow.Cells as CompositeCellCollection;
            ShiftableCellCollection cellsCollection = null;
            if(sourceCellCollection != null)
                cellsCollection = sourceCellCollection.OriginalCollection;
            else
                cellsCollection = (ShiftableCellCollection)sourceRow.Cells;
            proxy.Initialize(cellsCollection);
            // Without this, indexes left from an earlier Begin/End pair would be cleared again.
            cellColumnIndexesToDelete.Clear();
            // ReplaceCellCollection returns the collection it replaced, which is kept for End to
            // restore.
            this.originalCollection = sourceRow.ReplaceCellCollection(proxy);
            this.proxy.RemoveItemsFromCollectionMode = false;
        }
        public void End(CellRange targetRange) {
            proxy.RemoveItemsFromCollectionMode = true;
            sourceRow.ReplaceCellCollection(originalCollection);
            // This runs after the swap back, so the clearing reaches the row's real cells rather
            // than the proxy.
            RemoveDeletedCellsFromSourceRow(originalCollection);
        }
        #endregion
        void RemoveDeletedCellsFromSourceRow(ICellCollection sourceCells) {
            foreach(int columnIndex in cellColumnIndexesToDelete)
                sourceCells.ClearItemFromCollection(columnIndex);
        }
    }
}
