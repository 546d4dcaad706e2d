/*
 * Updates a piece table and exposes the DocumentLogInterval it works on.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Fields.Expression;

namespace CYMENEX.IxriVik.Fields {
    public interface IUpdateFieldInfo {
        DocumentLogInterval Interval { get; }
        void Update(PieceTable pieceTable);
    }
}
