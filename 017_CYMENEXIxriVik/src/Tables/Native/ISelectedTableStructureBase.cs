/*
 * Declares a selection of table cells that records its first selected cell with the log position
 * it started from, reports its count and whether it is empty or a single cell, copies properties
 * from another selection, and clones itself into a target piece table with an integer shift.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Tables.Native
{
    public interface ISelectedTableStructureBase
    {
        DocumentLogPosition OriginalStartLogPosition { get; }

        TableCell FirstSelectedCell { get; }
        bool IsNotEmpty { get; }
        bool SelectedOnlyOneCell { get; }

        void SetFirstSelectedCell(TableCell startCell, DocumentLogPosition pos);

        int Count { get; }

        ISelectedTableStructureBase CloneWithShift(PieceTable targetPieceTable, int delta);

        void CopyProperties(ISelectedTableStructureBase selectedCells);
    }
}
