/*
 * Internal hook that lets a paste command have its target piece table replaced.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native.Implementation;

namespace CYMENEX.IxriVik.Commands.Internal {
    #region IPasteCommandModifier
    interface IPasteCommandModifier {
        void UpdateTargetPieceTable(PieceTable targetTable);
    }
    #endregion
}
