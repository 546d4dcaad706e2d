/*
 * Supplies a piece table together with a section and a preferred page index.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Commands.Internal {
    #region IPieceTableProvider
    public interface IPieceTableProvider {
        PieceTable PieceTable { get; }
        Section Section { get; }
        int PreferredPageIndex { get; }
    }
    #endregion
}
