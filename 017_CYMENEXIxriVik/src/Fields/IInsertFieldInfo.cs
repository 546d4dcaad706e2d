/*
 * Inserts a field into a piece table at a log position.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Fields {
    public interface IInsertFieldInfo {
        void Insert(PieceTable pieceTable, DocumentLogPosition pos);
    }
}
