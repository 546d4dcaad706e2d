/*
 * Gives character properties created during RTF import a container that reports the import's piece
 * table. Its members are explicit interface implementations, so they are reachable only through
 * ICharacterPropertiesContainer.
 */
using CYMENEX.IxriVik.Model;
using System;


namespace CYMENEX.IxriVik.Import.Rtf {
    #region RtfCharacterPropertiesContainer
    public class RtfCharacterPropertiesContainer : ICharacterPropertiesContainer {
        /// <summary>
        /// Set once by the constructor and returned unchanged by the PieceTable member.
        /// </summary>
        readonly PieceTable pieceTable;

        public RtfCharacterPropertiesContainer(PieceTable pieceTable) {
            this.pieceTable = pieceTable;
        }

        #region ICharacterPropertiesContainer Members
        PieceTable ICharacterPropertiesContainer.PieceTable { get { return pieceTable; } }

        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ICharacterPropertiesContainer.CreateCharacterPropertiesChangedHistoryItem(CharacterProperties properties) {
            throw new Exception("The method or operation is not implemented.");
        }

        void ICharacterPropertiesContainer.OnCharacterPropertiesChanged() {
        }
        #endregion
    }
    #endregion
}
